/*
 * A wind zone that pushes the player by easing PlayerController.speedOffset toward the wind's
 * direction while a living player is inside, then easing it back to zero after the player leaves.
 * The static lastBlowing makes only the zone that blew last do the easing back, so idle zones
 * leave the offsets alone.
 */
using UnityEngine;

public class WindScript : MonoBehaviour {

    public float windForce;
    private float windForceScaledForPlayer;
    private bool underTheWind;
    private PlayerController playerController;
    private static WindScript lastBlowing;

    private void Start()
    {
        playerController = FindObjectOfType<PlayerController>();
        underTheWind = false;
        // windForce is clamped to 0..10 and divided by 5, giving an offset of at most 2.
        if(windForce < 0)
        {
            windForce = 0;
        }
        else if(windForce > 10)
        {
            windForce = 10;
        }
        windForceScaledForPlayer = windForce / 5;
    }

    private void Update()
    {
        if (underTheWind)
        {
            lastBlowing = this;
            // The offsets follow the wind projected on the player's axes: with windForce 10 and
            // the wind along the player's facing, Horizontal tends to 2 and Vertical to 0.
            playerController.speedOffset.Horizontal = Mathf.Lerp(playerController.speedOffset.Horizontal,
                Vector3.Dot(transform.forward, playerController.transform.forward) * windForceScaledForPlayer, 
                5 * Time.deltaTime);
            playerController.speedOffset.Vertical = Mathf.Lerp(playerController.speedOffset.Vertical,
                Vector3.Dot(transform.forward, playerController.transform.right) * windForceScaledForPlayer,
                5 * Time.deltaTime);
        }
        else if (lastBlowing == this)
        {
            // Outside the wind the zone that blew last eases the offsets to zero and snaps them to
            // 0 below 0.1, since the lerp alone never reaches it exactly.
            playerController.speedOffset.Horizontal = Mathf.Lerp(playerController.speedOffset.Horizontal, 0, 5 * Time.deltaTime);
            playerController.speedOffset.Vertical = Mathf.Lerp(playerController.speedOffset.Vertical, 0, 5 * Time.deltaTime);

            if(Mathf.Abs(playerController.speedOffset.Horizontal) < 0.1f)
            {
                playerController.speedOffset.Horizontal = 0;
            }

            if (Mathf.Abs(playerController.speedOffset.Vertical) < 0.1f)
            {
                playerController.speedOffset.Vertical = 0;
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "PlayerGroup")
        {
            // A dead player stops the push even while still inside the zone.
            underTheWind = other.gameObject.GetComponent<PlayerController>().IsDead() ? false : true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "PlayerGroup")
        {
            underTheWind = false;
        }
    }
}
