/*
 * Puts this object on the "BasicInteraction" layer and passes trigger contacts to the other
 * collider's BasicInteraction. Entering and leaving switch its availability, and staying with a
 * non-zero "Interact" axis calls PlayerIsInteracting.
 */
using UnityEngine;

public class PlayerBasicInteraction : MonoBehaviour
{
    private void Awake()
    {
        gameObject.layer = LayerMask.NameToLayer("BasicInteraction");
    }

    void OnTriggerEnter(Collider other)
    {
        other.GetComponent<BasicInteraction>().SetInteractionAvailable();
    }

    private void OnTriggerStay(Collider other)
    {
        if (Mathf.Abs(Input.GetAxis("Interact")) > 0.0f)
        {
            other.GetComponent<BasicInteraction>().PlayerIsInteracting();
            
        }
    }

    void OnTriggerExit(Collider other)
    {
        other.GetComponent<BasicInteraction>().SetInteractionNoLongerAvailable();
    }
}
