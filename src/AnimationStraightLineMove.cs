using UnityEngine;

/// <summary>
/// Gives the Rigidbody a constant velocity of one unit per second along negative x at start.
/// </summary>
public class AnimationStraightLineMove : MonoBehaviour
{
    Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.velocity = new Vector3(-1, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
