/*
 * Bobs every descendant vertically around the parent's starting height on a cosine wave, each with
 * its own small random phase, and optionally bobs the parent too. Only y is changed. Children are
 * written in world space after the parent, so their height does not depend on the parent's motion.
 */
using UnityEngine;
using UnityEngine.AI;

public class AnimationCircle : MonoBehaviour
{
    public float period = 1f;
    public float amplitude = 1f;
    public float dephasage;

    private UnityEngine.AI.NavMeshAgent agent;


    private Vector3 oldPosition;
    private float timer;
    private float[] randDephasage;
    public bool centerMove;
    private void Start()
    {
        this.oldPosition = this.transform.position;
        int size = this.GetComponentsInChildren<Transform>().Length;
        randDephasage = new float[size];
        for (int i = 1; i < size; i++){
            // Index 0 is this object itself and keeps phase 0. Each child lags by up to a tenth of
            // a period. The child count must not grow past this array's size.
            randDephasage[i] = 0.1f * Random.value;
        }      

    }

    private void FixedUpdate()
    {
        this.timer += Time.deltaTime;
        Transform[] trs = this.GetComponentsInChildren<Transform>();
        if (centerMove)
        {
            Vector3 centerPos = this.transform.position;
            centerPos.y = oldPosition.y + this.amplitude * (Mathf.Cos(2 * Mathf.PI * (this.dephasage + ((this.timer) / this.period))));
            this.transform.position = centerPos;
        }
        for (int i = 1; i < trs.Length; i ++)
        {
            Vector3 pos = trs[i].position;
            // With amplitude 1, period 1 and zero phases, timer 0.25 gives cos(π/2) = 0, so the
            // child sits exactly at the starting height.
            pos.y = this.oldPosition.y + this.amplitude * Mathf.Cos(2 * Mathf.PI * (this.dephasage + randDephasage[i] + ((this.timer) / this.period)));
            trs[i].position = pos;

        }

    }
}
