/*
 * Patrols a loop of waypoints from a child ListPos. A loved color at sufficient priority takes it
 * off patrol and sends it to the emitter's position.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyLightLoverAggressivePatrol : Enemy, LightInteraction {
    Transform[] transformList;
    Vector3[] positionsList;
    int pos;
    int maxPos;

    List<Color> lovedColors = new List<Color>();
    bool inPatrol = true;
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
        // Positions are copied once, and there must be at least one so that the indexing and
        // modulo in Update work.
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
            // Within 1 unit of the waypoint, the index advances and wraps back to 0 after the last
            // one.
            if ((transform.position - waypoint).sqrMagnitude < 1) {
                pos = (pos + 1) % maxPos;
            }
        }
    }

    public void Lighted(Color color, GameObject emetor, int priority) {
        if (priority >= lightTreshold) {
            if (lovedColors.Contains(color)) {
                // Nothing in this class sets inPatrol back to true. After the first loved light,
                // the agent keeps its last destination rather than patrolling.
                inPatrol = false;
                if (!posMem) {
                    posMem = true;
                }
                // Each qualifying Lighted call retargets the agent to where the emitter is at that
                // moment.
                agent.destination = emetor.transform.position;
            }
        } else {
            Nighted(color, emetor);
        }

    }

    /// <summary>
    /// Only clears the posMem flag. The agent keeps chasing toward its last target.
    /// </summary>
    public void Nighted(Color color, GameObject emetor) {
        posMem = false;
    }
}
