using UnityEngine;

/// <summary>
/// Makes the player the goal every frame. It overrides GoalAchived so that arrival does not drop
/// into idle.
/// </summary>
public class FollowingPlayerMovement : Movement {
    public FollowingPlayerMovement() {
        posGoal = player.transform.position;
    }

    public override void GoalAchived() {
    }

    public override Vector3 GetPosGoal() {
        posGoal = player.transform.position;
        if (Vector3.Distance(firefly.transform.position, posGoal) >= 1) {
            // Speed grows with distance: 5 units gives 0.5, and anything beyond 10 is capped at 1.
            // Under 1 unit, it stops.
            firefly.speed = 0.1f * Mathf.Clamp(Vector3.Distance(firefly.transform.position, posGoal), 1, 10);
        } else {
            firefly.speed = 0f;
        }

        return posGoal;
    }
}
