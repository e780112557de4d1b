/*
 * Patrols waypoints from a child ListPos. A loved color at sufficient priority remembers where the
 * patrol was left and sends the agent to the emitter. When the light goes away, Nighted sends it
 * back to that spot. Update resumes the loop once it is within 1 unit, keeping the waypoint index
 * it had.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyLightLoverPatrol : Enemy, LightInteraction {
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
        // Waypoints are copied once in Start. At least one is needed for the modulo in Update.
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
            if ((transform.position - waypoint).sqrMagnitude < 1) {
                // Wraps around: with 4 points, index 3 is followed by 0.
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
                // Only the first qualifying call of each exposure records the spot. Repeated
                // Lighted calls while chasing therefore keep the original patrol point.
                if (!posMem) {
                    patrolPosition = agent.transform.position;
                    posMem = true;
                }
                agent.destination = emetor.transform.position;
            }
        } else {
            // Light below lightTreshold is handled exactly like losing the light.
            Nighted(color, emetor);
        }

    }

    public void Nighted(Color color, GameObject emetor) {
        // Pos is untouched, so the loop later continues toward the same waypoint it was heading
        // for.
        agent.destination = patrolPosition;
        backOnPatrol = true;
        posMem = false;
    }
}
