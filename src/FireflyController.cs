using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Drives the firefly as a two-state machine whose current state handles each frame and movement
/// requests. The controller also shows timed text and keeps an orientation object turned toward the
/// camera. Movements change speed, which the moving state uses as its lerp rate.
/// </summary>
public class FireflyController : MonoBehaviour {
    public FireflyMovementStates currentState;
    public FireflyMovingState movingState;
    public FireflyIdleState idleState;
    public float speed;
    public Text text;
    float textTimer;
    float timer;
    public GameObject orientationObject;


    void Start() {
        speed = 1;
        idleState = new FireflyIdleState(this);
        movingState = new FireflyMovingState(this);

        // currentState is null until this call sets it to idle. The request on the next line goes
        // through it, and the idle state switches to moving with priority 0.
        movingState.ToIdleState();
        SetFireflyMove(new FollowingPlayerMovement(), 0);

        textTimer = 100;
        Say("Hey!", 5);
    }

    void Update() {
        currentState.UpdateState();
        timer += Time.deltaTime;

        // Hides the message once the time given to Say has elapsed since it was shown.
        if (text.enabled && timer > textTimer) {
            text.enabled = false;
        }

        // Using the firefly's own height for the target turns the object only around the vertical
        // axis.
        orientationObject.GetComponent<Transform>().LookAt(new Vector3(GameObject.Find("Camera").transform.position.x, transform.position.y, GameObject.Find("Camera").transform.position.z));

    }

    void FixedUpdate() {

    }

    public void GoToTargetPosition(Vector3 wantedPosition) {
        // Priority 10 beats the priority-0 follow movement when the moving state compares
        // priorities.
        currentState.ToMovingState(new OrderedMovement(wantedPosition), 10);
    }

    public void SetFireflyMove(Movement m, int priority) {
        currentState.ToMovingState(m, priority);
    }

    public void Say(string textToSay, float t) {
        text.enabled = true;
        text.text = textToSay;
        // Restarting the shared timer gives each new message its full duration.
        timer = 0;
        textTimer = t;
    }


}
