/*
 * Spawns numberSphere copies of lightSphere at this position on start. Before each launch it turns
 * directionHelper1 about the vertical axis by 360/numberSphere degrees. Each sphere is then aimed
 * at the helper, which spreads them evenly around a circle.
 */
using UnityEngine;

public class BossOnde : MonoBehaviour
{
    public GameObject lightSphere;
    public int numberSphere = 30;

    public Transform directionHelper1;
    public Transform directionHelper2;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < numberSphere; i++)
        {

            GameObject sphere = Instantiate(lightSphere, transform.position,lightSphere.transform.rotation, transform.parent);
            
            directionHelper1.RotateAround(this.transform.position, Vector3.up, 360f/numberSphere);
            directionHelper2.RotateAround(this.transform.position, Vector3.up, 360f / numberSphere);


            // The speed equals the helper's distance from this object; with 30 spheres each step
            // is 12 degrees.
            sphere.GetComponent<Rigidbody>().velocity = directionHelper1.position - transform.position; 
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
