/*
 * Idle does nothing per frame and accepts any movement request.
 */
using UnityEngine;

public class FireflyIdleState : FireflyMovementStates {
    FireflyController firefly;

    public FireflyIdleState(FireflyController frfly) {
        firefly = frfly;
    }

    public void UpdateState() {

    }

    public void ToIdleState() {
    }

    public void ToMovingState(Movement m, int priority) {
        firefly.currentState = firefly.movingState;
        // The priority is stored without comparison, so it becomes the bar later requests must
        // meet.
        firefly.movingState.SetPriority(priority);
        firefly.movingState.SetMovement(m);
    }


}
