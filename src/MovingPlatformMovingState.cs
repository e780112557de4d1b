/*
 * Moves a platform from its current position to a boarding goal over a set time with smoothstep
 * easing. Each frame's position is written back to the platform, and once the time is up control
 * passes to the platform's stay state.
 */
using UnityEngine;

public class MovingPlatformMovingState : MovingPlatformStates
{
    private MovingPlatform platform;
    private BoardingPlatformController boardinggoal;
    private float currentTimer;
    private Vector3 startPos, endpos, currentpos;
    private float maxTimer = 5; //initialized at 5 to avoid odd error

    public MovingPlatformMovingState(MovingPlatform pltf, BoardingPlatformController firstGoal, float firstTime)
    {
        platform = pltf;
        ChangeGoal(firstGoal, firstTime);
    }

    public void ChangeGoal(BoardingPlatformController goal, float timeNeeded = 0)
    {
        currentTimer = 0;
        boardinggoal = goal;
        // Zero or negative times keep the previous duration, which is initially 5 seconds.
        maxTimer = timeNeeded <= 0 ? maxTimer : timeNeeded;
        // Starting from the current position lets a new goal be set mid-journey without a jump.
        startPos = platform.GetCurrentPosition();
        endpos = goal.getPosition();
    }

    public void UpdateState()
    {
        currentTimer += Time.deltaTime;
        // on lance la fonction pour calculer la position puis on la transmet à la classe parent
        currentpos = CalculatePosition();
        platform.SetCurrentPosition(currentpos);
        // CalculatePosition clamps currentTimer to maxTimer, so this exact comparison is met on
        // the frame the duration is reached.
        if (currentTimer == maxTimer)
        {
            toWaitingState();
        }
    }

    Vector3 CalculatePosition()
    {
        // With s = t/maxTimer the curve starts and ends with zero slope; s = 0.25 gives about 0.16
        // of the way and s = 0.5 gives exactly half.
        if (currentTimer >= maxTimer)
        {
            currentTimer = maxTimer;
        }
        // la formule est 3s^2 - 2s^3
        return Vector3.Lerp(startPos, endpos, 3 * currentTimer * currentTimer / (maxTimer * maxTimer) - 2 * currentTimer * currentTimer * currentTimer / (maxTimer * maxTimer * maxTimer));
    }

    public void toWaitingState()
    {
        platform.ObstacleDeactivation(boardinggoal);
        platform.CollidersActivation(false);
        platform.NavAgentActivation();
        platform.currentState = platform.stayPositionState;
    }

    public void toMovingState(BoardingPlatformController goal, float time)
    {
        ChangeGoal(goal, time);
    }
}
