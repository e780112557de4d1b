using UnityEngine;

/// <summary>
/// While shake is on, it turns off CameraScript and jitters the position on each physics step.
/// </summary>
public class CameraShaker : MonoBehaviour
{
    public bool shake = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private float timer=0;

    public float amount;

    // Update is called once per frame
    void FixedUpdate()
    {
        if (shake)
        {
            transform.GetComponent<CameraScript>().enabled = false;
            timer += Time.deltaTime;
            // Math.Sin of the elapsed time sets the strength: it starts at zero, peaks near 1.57
            // seconds, and turns negative after pi.
            transform.position += amount*0.1f * Mathf.Sin(timer) * Random.insideUnitSphere;

        }
    }
}
