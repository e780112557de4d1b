/*
 * Launches every child rigidbody outward at start, then zeroes their velocities once timeStop
 * seconds have passed.
 */
using UnityEngine;

public class CinematiqueExplosionConeLum : MonoBehaviour {
    Rigidbody[] cubes;
    float timing;
    public float timeStop = 2;

    // Start is called before the first frame update
    void Start() {
        cubes = GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < cubes.Length; i++) {
            // A child's local offset becomes its velocity, so an offset of (0, 2, 0) moves up at 2
            // units per second.
            cubes[i].velocity = cubes[i].transform.localPosition;
        }
    }

    void FixedUpdate() {
        timing += Time.deltaTime;

        if (timing > timeStop) {
            for (int i = 0; i < cubes.Length; i++) {
                cubes[i].velocity = new Vector3(0, 0, 0);
            }
        }
    }
}
