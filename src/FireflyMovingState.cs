/*
 * Each frame, asks the current movement for a goal and pins its height at 1.6. The firefly is
 * lerped toward that goal and turned to face it. Within 1 unit, it tells the movement the goal is
 * reached and bobs the inner sphere. Otherwise it spins the sphere. A new movement replaces the
 * current one only if its priority is at least the stored one.
 */
using UnityEngine;

public class FireflyMovingState : FireflyMovementStates {
    FireflyController firefly;
    Transform transf;
    Vector3 posGoal;
    int currentPriority;
    Movement currentMovement;
    Vector3 currentPos;

    Transform[] bodyTransforms;
    Transform sphereTransform;

    public FireflyMovingState(FireflyController frfly) {
        firefly = frfly;
        transf = firefly.GetComponent<Transform>();
        currentPos = transf.position;
        bodyTransforms = frfly.GetComponentsInChildren<Transform>();
        foreach (Transform tr in bodyTransforms) {
            // The inner sphere is the child named Firefly. If several match, the last one found is
            // used.
            if (tr.gameObject.name == "Firefly") {
                sphereTransform = tr;
            }
        }
    }

    public void UpdateState() {
        posGoal = currentMovement.GetPosGoal();
        posGoal.y = 1.6f;

        // A lerp fraction of speed*deltaTime moves a share of the remaining gap. With speed 0.5
        // and a 0.02 frame, that is 1% per frame, so the firefly slows as it closes in.
        currentPos = CalculatePosition();

        transf.position = currentPos;
        transf.LookAt(posGoal);
        if (Vector3.Distance(currentPos, posGoal) <= 1) {
            currentMovement.GoalAchived();
            // Eases the sphere toward a local height of 2cos(2t) - 0.5, which swings between -2.5
            // and 1.5.
            sphereTransform.localPosition = Vector3.Lerp(sphereTransform.localPosition, new Vector3(0, 2 * Mathf.Cos(2 * Time.time) - 0.5f, 0), 10 * Time.deltaTime);
        } else {
            // Circles the sphere 2 degrees per frame about the forward axis through a point at
            // height 1.5.
            sphereTransform.RotateAround(new Vector3(currentPos.x, 1.5f, currentPos.z), transf.forward, 2);
        }
    }

    public void ToIdleState() {
        firefly.currentState = firefly.idleState;
    }

    public void ToMovingState(Movement m, int priority) {
        // Priority is only compared here and is not raised. It changes through SetPriority, which
        // is called on entry from idle.
        if (priority >= currentPriority) {
            SetMovement(m);
        }
    }

    public void SetPriority(int priority) {
        currentPriority = priority;
    }

    public void SetMovement(Movement m) {
        currentMovement = m;
    }

    Vector3 CalculatePosition() {
        return Vector3.Lerp(currentPos, posGoal, firefly.speed * Time.deltaTime);
    }
}
