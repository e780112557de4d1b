/*
 * Spins three large and three small rings, each around one world axis in the order y, x, z. Start
 * takes the rings from the hierarchy by position. Every physics step FixedUpdate looks up
 * EnemyStateLightLoverPatrol in the parents. Once that state reports the enemy out of patrol, the
 * chase periods apply for good; with the defaults they are twice as long, so the rings turn at
 * half their idle speed.
 */
using UnityEngine;

public class AnimationTorus : MonoBehaviour
{

    public float timeForRotationLargeTorusIdle = 2f;
    public float timeForRotationSmallTorusIdle = 1f;
    public float timeForRotationLargeTorusChase = 4f;
    public float timeForRotationSmallTorusChase = 2f;

    float timeForRotationLargeTorus;
    float timeForRotationSmallTorus;

    bool isChasing = false;
    // Start is called before the first frame update
    void Start()
    {
        // Index 0 is this object itself. Indices 1 to 3 are taken as the large rings and 4 to 6 as
        // the small ones, so the hierarchy order must match.
        Transform[] allChildrens = GetComponentsInChildren<Transform>();
        for (int i = 0; i < 3; i++)
        {
            largeTorus[i] = allChildrens[i+1];
            smallTorus[i] = allChildrens[i + 4];
        }
    }

    Transform[] largeTorus = new Transform[3];

    Transform[] smallTorus = new Transform[3];

    private void FixedUpdate()
    {
        EnemyStateLightLoverPatrol parent = GetComponentInParent<EnemyStateLightLoverPatrol>();
        if (!parent.IsCurrentStatePatrolState())
        {
            // Nothing clears isChasing, so the chase periods stay after the enemy returns to
            // patrol.
            isChasing = true;
        }
        if (!isChasing)
        {
            timeForRotationLargeTorus = timeForRotationLargeTorusIdle;
            timeForRotationSmallTorus = timeForRotationSmallTorusIdle;
        }
        else
        {
            timeForRotationLargeTorus = timeForRotationLargeTorusChase;
            timeForRotationSmallTorus = timeForRotationSmallTorusChase;
        }
        // Turns by 360·dt / period degrees per step, one full turn per period: a 2 s idle period
        // gives 180 degrees per second.
        largeTorus[0].Rotate(360 * Time.deltaTime / timeForRotationLargeTorus * new Vector3(0, 1, 0), Space.World);
        largeTorus[1].Rotate(360 * Time.deltaTime / timeForRotationLargeTorus * new Vector3(1, 0,0), Space.World);
        largeTorus[2].Rotate(360 * Time.deltaTime / timeForRotationLargeTorus * new Vector3(0, 0, 1), Space.World);

        smallTorus[0].Rotate(360 * Time.deltaTime / timeForRotationSmallTorus * new Vector3(0, 1, 0), Space.World);
        smallTorus[1].Rotate(360 * Time.deltaTime / timeForRotationSmallTorus * new Vector3(1, 0, 0), Space.World);
        smallTorus[2].Rotate(360 * Time.deltaTime / timeForRotationSmallTorus * new Vector3(0, 0, 1), Space.World);
    }
}
