/*
 * Firefly movement state contract: update, go idle, or move with a priority.
 */
using UnityEngine;
public interface FireflyMovementStates
{
    void UpdateState();
    void ToIdleState();
    void ToMovingState(Movement m, int priority);
}
