using UnityEngine;

/// <summary>
/// Approaches the player until within radius. The offset from the player is then captured once and
/// rotated about the vertical axis each frame, so the goal orbits the player at that offset.
/// </summary>
public class TurnAroundPlayerMovement : Movement {
    float radius;
    float degreesPerSecond = -100;
    Vector3 v;
    bool vAlreadyDefined;

    public TurnAroundPlayerMovement(float r) {
        radius = r;
        posGoal = GameObject.Find("PlayerGroup").GetComponent<Rigidbody>().transform.position;
    }

    public override void GoalAchived() {
    }

    public override Vector3 GetPosGoal() {
        // The distance is measured to the last goal returned. During the orbit, that is the orbit
        // point, not the player.
        if (Vector3.Distance(firefly.GetComponent<Transform>().position, posGoal) >= radius) {
            posGoal = GameObject.Find("PlayerGroup").GetComponent<Rigidbody>().transform.position;
        } else if (!vAlreadyDefined) {
            // Captured only once. Later frames rotate this same offset, so the orbit radius is the
            // distance at which the firefly first came within range.
            v = firefly.GetComponent<Transform>().position - GameObject.Find("PlayerGroup").GetComponent<Rigidbody>().transform.position;
            vAlreadyDefined = true;
            posGoal = GameObject.Find("PlayerGroup").GetComponent<Rigidbody>().transform.position;
        } else {
            // At -100 degrees per second with a 0.02 frame, the offset turns -2 degrees per frame.
            v = Quaternion.AngleAxis(degreesPerSecond * Time.deltaTime, Vector3.up) * v;
            posGoal = GameObject.Find("PlayerGroup").GetComponent<Rigidbody>().transform.position + v;
        }

        return posGoal;
    }

}
