/*
 * Patrols a loop of waypoints that are read from a child ListPos. A loved color at sufficient
 * priority stops the agent where it stands and remembers that spot. Weaker light or Nighted sets
 * backOnPatrol. Update then resumes the loop once the agent is within 1 unit of the remembered
 * spot, continuing from the same waypoint index.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyLightFearedPatrol : Enemy, LightInteraction {
    Transform[] transformList;
    Vector3[] positionsList;
    int pos;
    int maxPos;

    List<Color> lovedColors = new List<Color>();
    bool inPatrol = true;
    Vector3 patrolPosition;

    bool backOnPatrol;
    bool posMem;

    public float speed = 1f;
    public bool cyanLover;
    public bool magentaLover;
    public bool yellowLover;
    public bool deactivateWhenNighted;
    public int lightTreshold = 1;

    protected override void Start() {
        base.Start();
        if (cyanLover) {
            lovedColors.Add(Color.cyan);
        }
        if (magentaLover) {
            lovedColors.Add(Color.magenta);
        }
        if (yellowLover) {
            lovedColors.Add(Color.yellow);
        }
        // Waypoint positions are copied once here, so moving the marker objects later does not
        // change the route. The route needs at least one point for the indexing and modulo in
        // Update.
        transformList = gameObject.GetComponentInChildren<ListPos>().GetListPos();
        maxPos = transformList.Length;
        positionsList = new Vector3[maxPos];
        for (int i = 0; i < maxPos; i++) {
            positionsList[i] = transformList[i].position;
        }
    }

    protected override void Update() {
        if (inPatrol) {
            Vector3 waypoint = positionsList[pos];
            agent.destination = waypoint;
            // A squared distance under 1 means within 1 unit. The index then wraps: with 3 points,
            // it goes 0, 1, 2, 0.
            if ((transform.position - waypoint).sqrMagnitude < 1) {
                pos = (pos + 1) % maxPos;
            }

        } else if (backOnPatrol && (agent.transform.position - patrolPosition).sqrMagnitude < 1) {
            backOnPatrol = false;
            inPatrol = true;
        }
    }

    public void Lighted(Color color, GameObject emetor, int priority) {
        if (priority >= lightTreshold) {
            if (lovedColors.Contains(color)) {
                inPatrol = false;
                // posMem keeps the first stopping spot during repeated Lighted calls. Nighted
                // clears it, so the next exposure records a new spot.
                if (!posMem) {
                    patrolPosition = agent.transform.position;
                    posMem = true;
                }
                // Making the current position the destination halts the agent in place.
                agent.destination = agent.transform.position;
            }
        } else {
            // Light below the threshold counts as darkness.
            Nighted(color, emetor);
        }

    }

    public void Nighted(Color color, GameObject emetor) {
        // This does not move the agent; it only lets patrol resume once the agent is within 1 unit
        // of patrolPosition.
        backOnPatrol = true;
        posMem = false;
    }
}
