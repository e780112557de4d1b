/*
 * Holds a platform still until moveStance clears the waiting flag. It then asks the platform for
 * its next goal and switches it into the moving state.
 */
using UnityEngine;

public class MovingPlatformStayPositionState : MovingPlatformStates
{
    private MovingPlatform platform;
    private BoardingPlatformController nextGoal;
    private float travelTime;
    private bool waiting;

    public MovingPlatformStayPositionState(MovingPlatform pltf, float traveltime)
    {
        platform = pltf;
        // Starts out waiting, so nothing moves until moveStance is called.
        standBy();
        travelTime = traveltime;
    }

    public void UpdateState()
    {
        if (!waiting)
        {
            nextGoal = platform.getNextGoalPosition();
            toMovingState(nextGoal, travelTime);
        }
    }

    public void toWaitingState()
    {
        standBy();
    }

    public void toMovingState(BoardingPlatformController goal, float time)
    {
        platform.CollidersActivation(true);
        platform.NavAgentDeactivation();
        platform.ObstacleActivation();
        // The state is swapped first and then the shared moving state is retargeted from the
        // platform's current position.
        platform.currentState = platform.movingState;
        platform.movingState.ChangeGoal(goal, time);
        // Resets waiting so the next return to this state holds again.
        standBy();
    }

    public void standBy()
    {
        waiting = true;
    }

    public void moveStance()
    {
        waiting = false;
    }
}
