/*
 * Makes an object drift, moving along a random direction and picking a new one every
 * timeToChangeRandom seconds. When the next step would take it more than 1.5 units from the
 * sphere, the new direction is pulled back toward the sphere.
 */
using UnityEngine;

public class RandomMove : MonoBehaviour {

    public float timeToChangeRandom = 0.3f;
    public float speed = 0.3f;

    private Vector3 direction;
    private float timer;

    public PositionnementSphere sphere;
    // Use this for initialization
    void Start () {
        direction =Random.insideUnitSphere;
    }
	
	// Update is called once per frame
	void FixedUpdate () {
      
        this.transform.localPosition += speed*Time.deltaTime *direction;
        timer += Time.deltaTime;
        if (timer>timeToChangeRandom)
        {
            direction = Random.insideUnitSphere;
            timer = 0;
            Vector3 dist = this.transform.position + direction * speed - sphere.gameObject.transform.position;
            if (dist.magnitude >1.5f)
            {
                // Adds the vector from this object to the sphere; the result is not normalised, so
                // the pull gets stronger the farther the object has strayed.
                direction = direction - this.transform.position + sphere.gameObject.transform.position;
            }
        }
    }
}
