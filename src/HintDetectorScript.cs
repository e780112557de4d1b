/*
 * Drives a HintAnimScript from the player group's presence in this trigger, either on exit or
 * after staying a set time.
 */
using UnityEngine;

public class HintDetectorScript : MonoBehaviour {

    public bool activateOnTrigerStay;
    public float timeBeforeActivationOnTrigerStay;
    public bool activateOnTrigerExit;

    public HintAnimScript hintToActivate;
    public bool desactivateOnTrigerStay;
    public float timeBeforeDesactivationOnTrigerStay;
    public bool desactivateOnTrigerExit;

    float timerActivation;
    float timerDesactivation;

    void Start()
    {
        timerActivation = 0;
        timerDesactivation = 0;
        // Start makes the options exclusive: activating on stay turns off deactivating on stay,
        // and deactivating on exit turns off activating on exit.
        if (activateOnTrigerStay)
        {
            desactivateOnTrigerStay = false;
        }
        if (desactivateOnTrigerExit)
        {
            activateOnTrigerExit = false;
        }
    }

    private void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PlayerGroup")
        {
            // Each entry restarts both stay timers, so the wait counts from the latest entry.
            timerActivation = 0;
            timerDesactivation = 0;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "PlayerGroup")
        {
            if (activateOnTrigerExit)
            {
                hintToActivate.ActivateHint();
            }
            if (desactivateOnTrigerExit)
            {
                hintToActivate.DesactivateHint();
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "PlayerGroup")
        {
            if (activateOnTrigerStay)
            {
                timerActivation += Time.deltaTime;
                // Once the wait is reached, this call repeats every step the player stays;
                // ActivateHint ignores calls while the hint is shown.
                if (timerActivation >= timeBeforeActivationOnTrigerStay)
                {
                    hintToActivate.ActivateHint();
                }
            }
            if (desactivateOnTrigerStay)
            {
                timerDesactivation += Time.deltaTime;
                // The same applies to deactivation; DesactivateHint acts only while the hint is
                // shown.
                if (timerDesactivation >= timeBeforeDesactivationOnTrigerStay)
                {
                    hintToActivate.DesactivateHint();
                }
            }
        }
    }
}
