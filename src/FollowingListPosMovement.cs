/*
 * Leads the firefly through a list of points in order. Each arrival advances the index. After the
 * last point, the firefly switches to following the player at priority 0. With an empty list, the
 * player is the goal.
 */
using UnityEngine;

public class FollowingListPosMovement : Movement {
    Vector3[] listPos;
    int i;

    public FollowingListPosMovement(Vector3[] listPosToFollow) {
        i = 0;
        listPos = listPosToFollow;
    }

    public override void GoalAchived() {
        if (i < listPos.Length - 1) {
            i++;
        } else {
            firefly.SetFireflyMove(new FollowingPlayerMovement(), 0);
        }
    }

    public override Vector3 GetPosGoal() {
        if (listPos.Length == 0) {
            posGoal = player.transform.position;
        } else {
            posGoal = listPos[i];
        }

        if (Vector3.Distance(firefly.transform.position, posGoal) >= 1) {
            // Travels at 0.5 until within 1 unit, then stands still.
            firefly.speed = 0.5f;
        } else {
            firefly.speed = 0f;
        }

        return posGoal;
    }
}
