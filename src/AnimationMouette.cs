/*
 * Flaps a chain of child cubes like a wing by adding a cosine offset to each cube's world height
 * on every physics step. isRight chooses which end of the chain moves most: on the right the
 * amplitude grows with the child index, otherwise it grows toward the first child and each cube
 * gets a small random phase.
 */
using UnityEngine;

public class AnimationMouette : MonoBehaviour
{
    Transform[] cubes;

    float timer = 0f;

    public float dephasage;

    public float period = 1f;

    public float amplitude = 1f;

    public float amplitudeBetweenEachCubes;

    public bool isRight = false;

    float[] randDephasage;

    // Start is called before the first frame update
    void Start()
    {
        cubes = transform.GetComponentsInChildren<Transform>();
        randDephasage = new float[cubes.Length];
        for (int i = 1; i < cubes.Length; i++)
        {
            // The random phase is at most 0.01 and is added to dephasage before being scaled by
            // the cube's distance from the end.
            randDephasage[i] = 0.01f*Random.value;
        }
    }
    private void FixedUpdate()
    {
        timer += Time.deltaTime;
        for (int i = 1; i < cubes.Length; i++)
        {
            Vector3 newPos = cubes[i].position;
            if (isRight)
            {
                // The offset is added to the current height each step rather than to a rest
                // height, so the motion follows a running sum of cosines.
                newPos.y += (i)*amplitudeBetweenEachCubes * Mathf.Cos(2 * Mathf.PI * (i*dephasage+timer / period));
            }
            else
            {
                // With five transforms (this object plus four cubes), child 1 uses factor 4 and
                // child 4 uses factor 1.
                newPos.y += (cubes.Length-i) * amplitudeBetweenEachCubes * Mathf.Cos(2 * Mathf.PI * ((cubes.Length - i) * (dephasage+ randDephasage[i]) + timer / period));
            }
            
            cubes[i].position = newPos;

        }
    }
}
