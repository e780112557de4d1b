/*
 * When this object touches the ground or another rock, its KillPlayerContact component is removed
 * so it stops being lethal.
 */
using UnityEngine;

public class DesactivateKillOnGround : MonoBehaviour
{
    bool touchedTheGround = false;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Ground"))
        {
            Destroy(gameObject.GetComponent<KillPlayerContact>());
            
            Debug.Log("touch the ground");
            if (!touchedTheGround)
            {
                // On the first ground contact only, the parent's first child is destroyed as well.
                Destroy(gameObject.transform.parent.GetChild(0).gameObject);
                touchedTheGround = true;
       
            }

        }

        if (other.gameObject.CompareTag("Obstacle"))
        {
            Destroy(gameObject.GetComponent<KillPlayerContact>());
            Debug.Log("touch an other cailloux");

        }
    }
}
