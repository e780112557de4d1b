/*
 * When a Firefly-tagged collider enters, makes its FireflyController say textToSay for
 * displayTextTime and gives it one movement at movementPriority. The first set flag wins, in the
 * order list, follow player, ordered, turn around; with none set the firefly only speaks.
 */
using UnityEngine;

public class TutoTriggerManager : MonoBehaviour {

    public int movementPriority;
    public bool followingListPosMovement;
    public Vector3[] listPos;
    public bool followingPlayerMovement;
    public bool orderedMovement;
    public Vector3 wantedPosition;
    public bool turnAroundPlayermovement;
    public float r;
    public string textToSay;
    public float displayTextTime;

    private FireflyController firefly;

	void Start () {
		
	}

	void Update () {
		
	}

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Firefly")
        {
            firefly = other.GetComponentInParent<FireflyController>();
            firefly.Say(textToSay, displayTextTime);      
            if (followingListPosMovement)
            {
                // Each movement gets only its own fields: listPos, wantedPosition or r.
                firefly.SetFireflyMove(new FollowingListPosMovement(listPos), movementPriority);
            }
            else if (followingPlayerMovement)
            {
                firefly.SetFireflyMove(new FollowingPlayerMovement(), movementPriority);
            }
            else if (orderedMovement)
            {
                firefly.SetFireflyMove(new OrderedMovement(wantedPosition), movementPriority);
            }
            else if(turnAroundPlayermovement)
            {
                firefly.SetFireflyMove(new TurnAroundPlayerMovement(r), movementPriority);
            }
        }
    }
}
