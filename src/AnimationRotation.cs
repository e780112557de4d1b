using UnityEngine;

/// <summary>
/// Rotates by a fixed number of degrees per frame, so the speed follows frame rate.
/// </summary>
public class AnimationRotation : MonoBehaviour
{
    public bool randomSpeed;

    public Vector3 rotationSpeed = new Vector3(0, 1, 0);

    float randomSpeedAcc;
    // Start is called before the first frame update
    void Start()
    {
        if (randomSpeed)
        {
            // The random multiplier falls between 0.5 and 1.5.
            randomSpeedAcc = 0.5f+Random.value;
        }
        else
        {
            randomSpeedAcc = 1f;
        }
    }

    public void setRotation(Vector3 v) 
    {
        rotationSpeed = v;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(rotationSpeed*randomSpeedAcc);
    }
}
