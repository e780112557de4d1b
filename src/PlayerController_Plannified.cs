using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class PlayerController_Plannified : PlayerController
{
    float timeForCheck = 0.5f;
    float timer = 0;
    int index = 0;
    public List<Transform> listPosToGo = new List<Transform>();

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // The agent is off while the dead walker glides back.
        if (!agent.enabled) return;

        // Waypoints in listPosToGo are visited in order; the walker stays at the last one. The
        // 0.5 s timer, reset on each advance, stops the index from moving on twice for the same
        // arrival.
        agent.destination = listPosToGo[index].position;
        timer += Time.deltaTime;
        if(timer > timeForCheck & agent.remainingDistance < 0.01f & index < listPosToGo.Count - 1)
        {
            index += 1;
            timer = 0;
        }
    }
}
