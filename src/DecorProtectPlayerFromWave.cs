/*
 * While the player group stays inside this trigger, the boss's BossWaveGenerator is told the
 * player is protected; leaving the trigger clears that flag at once.
 */
using UnityEngine;

public class DecorProtectPlayerFromWave : MonoBehaviour
{
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("PlayerGroup"))
        {
            GameObject bossGameObject = GameObject.FindGameObjectWithTag("Boss");
            BossWaveGenerator bwg = bossGameObject.GetComponentInChildren<BossWaveGenerator>();
            bwg.ProtectPlayer();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("PlayerGroup"))
        {
            GameObject bossGameObject = GameObject.FindGameObjectWithTag("Boss");
            BossWaveGenerator bwg = bossGameObject.GetComponentInChildren<BossWaveGenerator>();
            bwg.UnProtectPlayer();
        }
    }
}
