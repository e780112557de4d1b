/*
 * An interaction that, on first use only, advances the boss phase, destroys spot and hides
 * waysToSpot; isActivated blocks repeats.
 */
using UnityEngine;

public class BossInterruptor : BasicInteraction
{
    public GameObject spot;
    public GameObject waysToSpot;

    private bool isActivated = false;

    protected override void Interact()
    {
        if(isActivated==false)
        {
            FindObjectOfType<BossBehavior>().PhaseUp();
            Destroy(spot);
            waysToSpot.SetActive(false);

            isActivated = true;
        }
    }
}
