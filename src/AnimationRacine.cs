/*
 * Waves the direct children of a root like a tentacle. Every physics step each child is set to its
 * recorded starting local position plus a sine offset along TentaculeDirection, with an amplitude
 * that grows and a phase that lags further down the chain. Each child's scale is also set to a
 * constant. Start records the rest positions and begins the clock at a random point.
 */
using UnityEngine;

public class AnimationRacine : MonoBehaviour
{
    Transform[] transformList;

    Vector3[] oldPos;
    Vector3[] oldScale;
    float timing;

    public float vit;
    public float scaling = 1f;
    public float evolutionPosition;
    public float rayon = 0.2f;
    public Vector3 TentaculeDirection;
    
    public float dephasage;
    float randomu;
    
    Vector3 randomDirection;

    // Start is called before the first frame update
    void Start()
    {
        randomu = Random.value;
        randomDirection = Random.insideUnitSphere;
        timing = randomu;

        // Only direct children are animated, in hierarchy order; their index drives both the
        // amplitude and the phase lag.
        transformList = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            transformList[i] = transform.GetChild(i);
        }
        oldPos = new Vector3[transformList.Length];
        oldScale = new Vector3[transformList.Length];

        for (int i = 0;i < transformList.Length; i++)
        {
            oldPos[i] = transformList[i].localPosition;
            oldScale[i] = transformList[i].localScale;
        }
    }
    Vector3 fonctionPos(int pos)
    {
        // Amplitude grows by rayon·0.1 per index: with rayon 0.2, the first child moves 0.02 units
        // and the second 0.04.
        float maxPosPrec = (pos + 1) * rayon*0.1f;
        // The phase lags by evolutionPosition per index, and one full sine takes 2 / vit seconds.
        return (TentaculeDirection + .0f*randomDirection) * maxPosPrec * Mathf.Sin((timing - pos * evolutionPosition) * vit*Mathf.PI);
    }

    Vector3 fonctionScale(int pos)
    {
        // Every child gets a uniform scale of 0.76 on each step, whatever its index or starting
        // scale.
        return 0.8f* new Vector3(0.95f, 0.95f, 0.95f);
    }

    private void FixedUpdate()
    {
        timing += Time.deltaTime;
        for (int i = 0;i < transformList.Length; i++)
        {
            // Adding this offset sets the position to the rest position plus the sine offset, so
            // there is no drift over time.
            Vector3 OffPosition = - transformList[i].localPosition+ oldPos[i]+ fonctionPos(i);
            transformList[i].localPosition = transformList[i].localPosition + OffPosition;
            transformList[i].localScale = fonctionScale(i);
        }
    }
}
