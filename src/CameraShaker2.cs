using UnityEngine;

/// <summary>
/// Same behaviour as CameraShaker: it turns off CameraScript and jitters the position while shake
/// is set.
/// </summary>
public class CameraShaker2 : MonoBehaviour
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
            // CameraScript stays off after shaking stops. Nothing here turns it back on.
            transform.GetComponent<CameraScript>().enabled = false;
            timer += Time.deltaTime;
            transform.position += amount*0.1f * Mathf.Sin(timer) * Random.insideUnitSphere;

        }
    }
}
