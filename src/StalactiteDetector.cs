/*
 * Calls DetectorTrigger on each listed stalactite when an object tagged PlayerGroup enters the
 * trigger, and again on every physics step while it stays inside.
 */
using UnityEngine;

public class StalactiteDetector : MonoBehaviour
{

    public StalactiteScript[] stalactitesToTrigger;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PlayerGroup")
        {
            foreach (StalactiteScript stalactite in stalactitesToTrigger)
            {
                stalactite.DetectorTrigger();
            }
        }
    }
    /// <summary>
    /// The stay callback repeats the call each physics step, so one visit sends DetectorTrigger
    /// many times.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "PlayerGroup")
        {
            foreach (StalactiteScript stalactite in stalactitesToTrigger)
            {
                stalactite.DetectorTrigger();
            }
        }
    }
}
