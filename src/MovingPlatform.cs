/*
 * A platform that travels between boarding points through state objects. Start builds a stay state
 * and a moving state, and FixedUpdate forwards each step to whichever state currentState holds. It
 * also gives those states helpers to toggle the boarding-point obstacles, its own colliders and
 * the player's NavMeshAgent.
 */
using UnityEngine;
using UnityEngine.AI;

public class MovingPlatform : MonoBehaviour {

    public float traveltime = 5;
    protected BoardingPlatformController nextGoal;
    private BoxCollider platformcollider;
    private NavMeshAgent playeragent;
    private bool playeron;
    private BoardingPlatformController[] patrolBp;
    private int indicePatroll;
    private MovingPlatformColliders MPC;

    public MovingPlatformStates currentState;
    
    public MovingPlatformStayPositionState stayPositionState;
    public MovingPlatformMovingState movingState;

    protected virtual void Start () {
        patrolBp = GetComponentInParent<MovingPlatformController>().getBPlist();
        playeragent = GameObject.Find("PlayerGroup").GetComponentInChildren<NavMeshAgent>();
        MPC = GetComponentInChildren<MovingPlatformColliders>();
        indicePatroll = 0;
        stayPositionState = new MovingPlatformStayPositionState(this, traveltime);
        // The moving state is built with the first boarding point, at index 0.
        movingState = new MovingPlatformMovingState(this, patrolBp[indicePatroll], traveltime);
        movingState.toWaitingState();
        platformcollider = GetComponent<BoxCollider>();
    }

    protected virtual void FixedUpdate () {
        currentState.UpdateState();
	}

    public Vector3 GetCurrentPosition()
    {
        return transform.position;
    }

    public void SetCurrentPosition(Vector3 newpos)
    {
        transform.position = newpos;
    }

    public BoardingPlatformController getNextGoalPosition()
    {
        // The index advances before it is read, so with three points the calls return 1, 2, 0, 1
        // and so on; every call moves it.
        indicePatroll = (indicePatroll + 1) % patrolBp.Length;
        return patrolBp[indicePatroll];
    }

    public void ObstacleActivation()
    {
        foreach (BoardingPlatformController BPC in patrolBp)
        {
            BPC.ObstacleActivation(true);
        }
    }

    public void ObstacleDeactivation(BoardingPlatformController BPC)
    {
        BPC.ObstacleActivation(false);
    }

    public void CollidersActivation(bool value)
    {
        MPC.CollidersActivation(value);
    }

    /// <summary>
    /// playeron records that NavAgentDeactivation turned the agent off, so this re-enables only an
    /// agent that this platform disabled.
    /// </summary>
    public void NavAgentActivation()
    {
        if (playeron)
        {
            playeron = false;
            playeragent.enabled = true;
        }
    }

    public void NavAgentDeactivation()
    {
        if(playeronit())
        {
            playeragent.enabled = false;
            playeron = true;
        }
    }


    public bool playeronit()
    {
        Vector3 closestPoint = platformcollider.ClosestPointOnBounds(playeragent.transform.position);
        // ClosestPointOnBounds returns a point inside the bounds unchanged and clamps an outside
        // one, so x and z match exactly when the player is within the box's horizontal footprint,
        // at any height.
        return (closestPoint.x == playeragent.transform.position.x && closestPoint.z == playeragent.transform.position.z);
    }
}
