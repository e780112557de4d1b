/*
 * Animates the listed objects with a slow sine sway along each object's forward axis. When tremble
 * is set, it also adds a fast rocking around the z euler angle. Start records each part's initial
 * position and rotation, along with a random amplitude factor and phase. FixedUpdate always
 * offsets from those recorded values, so the motion does not drift. Parts must be in orguesParts
 * before Start runs, because the arrays are sized from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationOrgue : MonoBehaviour {

    public List<GameObject> orguesParts = new List<GameObject>();

    public float periodOscillation = 5;

    public float periodTremble = 0.2f;

    public float amplitude = 0.3f;
    float[] deltaPos;

    float[] initialOffPhase;

    Vector3[] basePosition;

    Vector3[] baseEulerRot;

    float timer;

    public bool tremble;


    // Use this for initialization
    void Start () {

        int count = orguesParts.Count;
        deltaPos = new float[count];
        initialOffPhase = new float[count];
        basePosition = new Vector3[count];
        baseEulerRot = new Vector3[count];


        for (int i = 0; i < orguesParts.Count; i++)
        {
            // Each part gets an amplitude factor in [0.2, 1.2] and a phase in [0, 50] radians, so
            // the parts do not move in unison.
            deltaPos[i] = 0.2f+Random.value;
            basePosition[i] = orguesParts[i].transform.position;
            initialOffPhase[i] = 50*Random.value;
            baseEulerRot[i] = orguesParts[i].transform.rotation.eulerAngles;

        }

    }

    void FixedUpdate()
    {
        timer += Time.deltaTime;

        int index = 0;
        foreach (GameObject obj in orguesParts)
        {
            if (tremble)
            {
                // Only the z angle swings, by up to 5 degrees once per periodTremble seconds; the
                // x term is multiplied by 0.
                obj.transform.rotation = Quaternion.Euler(baseEulerRot[index] 
                    + new Vector3(
                    0 * Mathf.Sin(initialOffPhase[index] + 2 * Mathf.PI * timer / periodTremble),
                    0,
                    5* Mathf.Sin(initialOffPhase[index] + 2 * Mathf.PI* timer / periodTremble)
                    ));
            
            }
            // The peak offset is deltaPos times amplitude; e.g. a factor of 1 with amplitude 0.3
            // gives ±0.3 units over each periodOscillation-second cycle.
            obj.transform.position = basePosition[index] + deltaPos[index] * amplitude * Mathf.Sin(initialOffPhase[index]+2* Mathf.PI * timer / periodOscillation) * obj.transform.forward;

            index = index + 1;

        }
    }
}
