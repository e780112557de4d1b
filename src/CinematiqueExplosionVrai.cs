using UnityEngine;

/// <summary>
/// While explode is set, it spawns a cube each frame and eases toward goToPosition.
/// </summary>
public class CinematiqueExplosionVrai : MonoBehaviour
{
    public bool explode;
    public GameObject explosionCube;
    public GameObject goToPosition;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (explode)
        {

            Instantiate(explosionCube, transform.position, Quaternion.identity);
            // Covers 0.5% of the remaining gap each frame, so it slows down as it gets close and
            // the pace depends on frame rate.
            transform.position += 0.005f * (goToPosition.transform.position - transform.position);


        }
    }
}
