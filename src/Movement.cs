/*
 * Base class for firefly movements. It holds the goal and finds the firefly and the player when
 * constructed. The moving state asks it for a goal each frame and calls GoalAchived on arrival.
 */
using UnityEngine;

public class Movement : MonoBehaviour {
    protected Vector3 posGoal;
    protected Vector3 speedGoal;
    protected FireflyController firefly;
    protected PlayerController player;

    public Movement() {
        posGoal = new Vector3(0, 0, 0);
        speedGoal = new Vector3(0, 0, 0);
        firefly = FindObjectOfType<FireflyController>();
        player = FindObjectOfType<PlayerController>();

    }
    public virtual Vector3 GetPosGoal() {
        return posGoal;
    }
    public virtual Vector3 GetSpeedGoal() {
        return speedGoal;
    }

    /// <summary>
    /// Subclasses that keep this version, such as OrderedMovement, send the firefly idle on
    /// arrival. After that, a request of any priority can take over.
    /// </summary>
    public virtual void GoalAchived() {
        firefly.currentState.ToIdleState();
    }

    public virtual void Start() {

    }

    public virtual void FixedUpdate() {

    }
}
