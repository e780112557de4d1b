using UnityEngine;

/// <summary>
/// Holds a fixed target. The firefly travels at 0.2 until within 1.5 units and then stops. It uses
/// the base GoalAchived, so arrival returns the firefly to idle.
/// </summary>
public class OrderedMovement : Movement {
    public OrderedMovement(Vector3 wantedPosition) {
        posGoal = wantedPosition;
    }

    public override Vector3 GetPosGoal() {
        if (Vector3.Distance(firefly.transform.position, posGoal) >= 1.5f) {
            firefly.speed = 0.2f;
        } else {
            firefly.speed = 0f;
        }

        return posGoal;
    }
}
