using UnityEngine;

public class DemoSpot : MonoBehaviour
{
    public GameObject target;
    public float rotationSpeed = 2.0f;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Called from outside every frame, since this component's own Update is empty.
    /// </summary>
    public void Look()
    {
        // Our y target is at the same height as the spot's head
        Vector3 target = new Vector3(this.target.transform.position.x, transform.position.y, this.target.transform.position.z);

        // Debug it in Scene view by drawing a line that the spot's head really wants to reach
        Debug.DrawLine(transform.position, target, Color.blue, 1.0f);

        // Get rotation in quaternion
        Quaternion lookRotation = Quaternion.LookRotation((target - transform.position));

        // Play rotation
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * rotationSpeed);
    }
}
