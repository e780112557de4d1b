/*
 * Bobs an object up and down around its placed position by adding only the change in a sine offset
 * each physics step, so other writes to localPosition are kept. The amplitude is 0.2 × amplitude ×
 * a random factor between 1 and 1 + ampRandom. The period is 5 / timeFactor seconds, with a random
 * phase of up to timeRandom.
 */
using UnityEngine;

public class AnimationSinusoid : MonoBehaviour
{
    public float timeFactor;

    public float ampRandom;

    float randomFactor1 = 1f;

    public float timeRandom;
    public float randomFactor2;

    public float amplitude = 1f;

    float periodFloat = 0.2f;

    Vector3 actualTrans;

    Vector3 oldTrans;

    float timing;

    void Start()
    {
        oldTrans = new Vector3(0, 0, 0);
        randomFactor1 = 1 + ampRandom * Random.value;
        // Any value set on randomFactor2 beforehand is replaced here with a random phase.
        randomFactor2 =  timeRandom * Random.value;
    }

    private void FixedUpdate()
    {
        timing += timeFactor * Time.deltaTime;
        actualTrans = amplitude*new Vector3(0, randomFactor1 * 0.2f, 0)*Mathf.Sin((timing + randomFactor2)*(2*Mathf.PI*periodFloat));
        // Removing the previous offset before adding the new one keeps the object centred on its
        // base position.
        transform.localPosition += -oldTrans + actualTrans;
        oldTrans = actualTrans;
    }
}
