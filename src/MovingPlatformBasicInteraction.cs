/*
 * Lets the player start the platform by interacting: this is allowed once the platform rests in
 * its stay state, and only while the player stands on it.
 */
using UnityEngine;
using UnityEngine.AI;

public class MovingPlatformBasicInteraction : BasicInteraction {
    private bool possibleInteract;
    MovingPlatform platform;
    private BoardingPlatformController nextGoal;
    Animator anim;

    protected override void Start()
    {
        base.Start();
        platform = GetComponentInParent<MovingPlatform>();
        anim = GetComponentInParent<Animator>();
    }

    protected void FixedUpdate()
    {
        if (platform != null && platform.currentState == platform.stayPositionState)
        {
            possibleInteract = true;
            anim.SetBool("moving", false);
        }
    }

    protected override void Interact()
    {
        if (possibleInteract && platform.playeronit())
        {
            // The flag is cleared before the move, so a second interaction picks no further goal;
            // it is set again only when FixedUpdate sees the stay state.
            possibleInteract = false;
            nextGoal = platform.getNextGoalPosition();
            platform.currentState.toMovingState(nextGoal, platform.traveltime);
            anim.SetBool("moving", true);
        }
    }
}
