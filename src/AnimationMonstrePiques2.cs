/*
 * Spins each child about its own position around the world z axis. The direction alternates from
 * child to child and the speed is multiplied by angularSpeedCroissance per index. With the
 * defaults, child 1 turns at 34.5 degrees per second and child 2 at about 39.7.
 */
using UnityEngine;

public class AnimationMonstrePiques2 : MonoBehaviour
{
    public float speed = 30f; 

    Transform[] trs;

    public float angularSpeedCroissance = 1.15f;

    private void Start()
    {
        // Index 0 is this object itself, which the loop below skips.
        trs = GetComponentsInChildren<Transform>();
    }

    private void FixedUpdate()
    {
        float direction = -1;
        if (trs == null)
            return;
        for (int i = 1; i < trs.Length; i++)
        {
            trs[i].RotateAround(trs[i].position, Vector3.forward, Mathf.Pow(angularSpeedCroissance, i) * direction * speed * Time.deltaTime);
            direction = direction * -1;
        }
    }
}
