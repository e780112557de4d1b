/*
 * The first Interact call launches the child rigidbodies outward. FixedUpdate then counts time
 * from that moment and zeroes their velocities once timing exceeds timeStop.
 */
using UnityEngine;

public class CinematiqueExplosionConeLum3 : BasicInteraction {
    Rigidbody[] cubes;
    float timing;
    public float timeStop = 2;
    bool go;


    void FixedUpdate() {
        if (go) {
            // Before the first interaction, timing stays at 0. The freeze branch below therefore
            // cannot run while cubes is still unassigned.
            timing += Time.deltaTime;
        }
        

        if (timing > timeStop) {
            for (int i = 0; i < cubes.Length; i++) {
                cubes[i].velocity = new Vector3(0, 0, 0);
            }
        }
    }

    protected override void Interact() {
        print("hey!");
        // The go guard means the children are collected and launched only once. Later interactions
        // only print.
        if(!go) {
            cubes = GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < cubes.Length; i++) {
            cubes[i].velocity = cubes[i].transform.localPosition;
        }

        go = true;
        }
    }
}
