using UnityEngine;

public class LightAuraGlow : MonoBehaviour
{
    private float timing;
    public float periodGlow;
    private Light auralight;
    private float lightInitialIntensity;

    // Start is called before the first frame update
    void Start()
    {
        timing = 0f;
        auralight = GetComponent<Light>();
        lightInitialIntensity = auralight.intensity;
    }

    // Update is called once per frame
    private void FixedUpdate()
    {
        timing += Time.deltaTime;
        // Intensity swings between half and all of the starting value. The sine argument is timing
        // / (2π·periodGlow), and Abs halves the cycle, so peaks come every 2π²·periodGlow seconds:
        // about 19.7 s for periodGlow 1.
        auralight.intensity = 0.5f * lightInitialIntensity + Mathf.Abs(0.5f * lightInitialIntensity * Mathf.Sin(timing / (2f * Mathf.PI * periodGlow) )); 
    }
}
