/*
 * Animates this object and its descendants as a tentacle. Each element is rescaled by its index
 * and offset from its starting world position along TentaculeDirection by a sine wave. Each later
 * element lags in phase, so the wave travels down the chain. timing starts at a random value so
 * that separate tentacles stay out of step.
 */
using UnityEngine;

public class Animation_Creator : MonoBehaviour
{
    public float scaling = 1f;
    public float rayon = 0.2f;
    private Transform[] transformList;
    private Vector3[] oldPos;
    private Vector3[] oldScale;
    private float timing;

    public float vit;
    public float evolutionPosition;
    public Vector3 TentaculeDirection;
    public float dephasage;
    private float randomu;
    private Vector3 randomDirection;

    // Start is called before the first frame update
    void Start()
    {

        this.randomu = Random.value;
        this.randomDirection = Random.insideUnitSphere;
        this.timing = randomu;
        this.transformList = GetComponentsInChildren<Transform>();
        this.oldPos = new Vector3[this.transformList.Length];
        this.oldScale = new Vector3[this.transformList.Length];
        for (int i = 0; i < this.transformList.Length; i++)
        {
            this.oldPos[i] = transformList[i].position;
            this.oldScale[i] = transformList[i].localScale;
        }
    }

    Vector3 fonctionPos(int pos)
    {
        // This reads the scale set on the previous step. With an original magnitude of 1 and a
        // current one of 1.6, a = 1 - 1.1/1.6 = 0.3125. At 0.8, a is negative and the offset is
        // reversed.
        float a = 1  - (0.1f + this.oldScale[pos].magnitude) / transformList[pos].localScale.magnitude;
        return (this.TentaculeDirection + 0f*this.randomDirection) * a * Mathf.Sin((timing - pos * evolutionPosition) * vit * Mathf.PI);
    }

    Vector3 FonctionScale(int pos)
    {
        // The factor shrinks along the chain: with 5 elements, index 0 gets 1.6 and index 4 gets
        // 0.8.
        float prop = (this.transformList.Length + 3 - (float)pos)/this.transformList.Length;
        return prop * oldScale[pos];
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        timing += Time.deltaTime;
        for (int i = 0; i < this.transformList.Length; i++)
        {
            transformList[i].position = oldPos[i] + fonctionPos(i);
            transformList[i].localScale = FonctionScale(i);
        }
    }
}
