/*
 * Platform state contract: update, wait, or move to a boarding platform over a time.
 */
using UnityEngine;

public interface MovingPlatformStates
{
    void UpdateState();
    void toWaitingState();
    void toMovingState(BoardingPlatformController goal, float time);
}
