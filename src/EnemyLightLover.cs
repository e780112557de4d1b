/*
 * Guards a home point recorded at Start. While inPatrol, each frame sends the agent back there. A
 * loved color at sufficient priority makes it head for the emitter's position instead, and Nighted
 * or weaker light sends it home again.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyLightLover : Enemy, LightInteraction {
    List<Color> lovedColors = new List<Color>();

    bool inPatrol = true;

    Vector3 patrolPosition;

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
        // The spawn position serves as the fixed point to return to.
        patrolPosition = agent.transform.position;
    }

    protected override void Update() {
        if (inPatrol) {
            agent.destination = patrolPosition;
        }
    }

    public void Lighted(Color color, GameObject emetor, int priority) {
        print("lighted");
        if (priority >= lightTreshold) {
            if (lovedColors.Contains(color)) {
                inPatrol = false;
                // The target is sampled only on this call, so the chase follows a moving emitter
                // only as often as Lighted is called again.
                Vector3 targetPos = emetor.transform.position;
                // Shows the chase line in the Scene view for one second.
                Debug.DrawLine(transform.position, targetPos, Color.yellow, 1f);
                agent.destination = targetPos;
            }
        } else {
            Nighted(color, emetor);
        }
    }

    public void Nighted(Color color, GameObject emetor) {
        inPatrol = true;
    }
}
