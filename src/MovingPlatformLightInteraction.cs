/*
 * Sends the platform on this object to its next boarding point when light of priority at least
 * lightTreshold reaches it while it rests. Unlike the interact version, no player needs to be
 * aboard.
 */
using UnityEngine;

public class MovingPlatformLightInteraction : LightObject 
{
    MovingPlatform platform;
    private BoardingPlatformController nextGoal;
    private bool possibleInteract;

    public int lightTreshold = 1;

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (platform.currentState == platform.stayPositionState)
        {
            possibleInteract = true;
        }
        else
        {
            possibleInteract = false;
        }
    }

    protected override void Start()
    {
        base.Start();
        platform = GetComponent<MovingPlatform>();
    }

    protected override void Lighted(Color color, GameObject emetor, int priority)
    {
        if (priority >= lightTreshold)        
        {
            if (possibleInteract)
            {
                // Clearing the flag at once stops further light before the next FixedUpdate from
                // advancing the goal again.
                possibleInteract = false;
                nextGoal = platform.getNextGoalPosition();
                platform.currentState.toMovingState(nextGoal, platform.traveltime);
            }
        }
        else
        {
            Nighted(color, emetor);
        }
    }

    protected override void Nighted(Color color, GameObject emetor) {}
}
