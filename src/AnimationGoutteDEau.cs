/*
 * Grows a droplet-like object up to sizeMax while fading its emission, then resets it to zero
 * scale and full emission. A repeating object first waits timeOffset seconds, then timeWait
 * seconds before each growth. With onlyOnce set it grows straight away, and at the end it destroys
 * the object carrying the nearest Light at or above it.
 */
using UnityEngine;

public class AnimationGoutteDEau : MonoBehaviour
{
    public float timeOffset = 0;
    float timerWait = 0f;

    public float speed = 1f;

    public float sizeMax = 2f;

    bool hasWaited;
    bool launch;

    public float timeWait = 1f;
    Renderer rend;

    Color initialColor;

    public bool onlyOnce;
    void Start()
    {
        rend = GetComponent<Renderer>();
        initialColor = rend.material.GetColor("_EmissionColor");
        if (onlyOnce)
        {
            launch = true;
        }
    }

    void sizeUp()
    {
        // Every axis grows by speed per second, so the scale magnitude grows by speed·√3. Starting
        // from zero at speed 1, a sizeMax of 2 is passed after about 1.15 s.
        transform.localScale = transform.localScale + speed*Time.deltaTime*new Vector3(1f,1f,1f);
        // The emission fades with the remaining fraction: a magnitude of 1 against a sizeMax of 2
        // leaves half the initial colour.
        Color currentColor = ((sizeMax - transform.localScale.magnitude)/sizeMax) * initialColor;
        rend.material.SetColor("_EmissionColor", currentColor);
    }

    void zeroScale()
    {
        transform.localScale = Vector3.zero;
        rend.material.SetColor("_EmissionColor", initialColor);
        if (onlyOnce)
        {
            Destroy(GetComponentInParent<Light>().gameObject);
        }
    }

    private void FixedUpdate()
    {
        if (!launch)
        {
            timerWait += Time.deltaTime;
            // The initial offset is consumed only once; after that only the timeWait pause
            // applies.
            if (timerWait > timeOffset & !hasWaited)
            {
                timerWait = 0;
                hasWaited = true;
            }
        }
        // The wait timer only advances while not launched, so each pause starts after the previous
        // growth has finished.
        if (timerWait > timeWait & hasWaited)
        {
            launch = true;
            timerWait = 0;
        }
        if (launch)
        {
            sizeUp();
            if (transform.localScale.magnitude > sizeMax)
            {
                zeroScale();
                launch = false;
            }
        }
    }
}
