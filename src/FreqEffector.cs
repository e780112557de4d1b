/*
 * Drives four shader float properties on this object's material as running timers, whose rates
 * switch between lowSpeed and highSpeed. changeState takes eight on or off flags. Effect 0 follows
 * flag 0, effect 1 is on when more than two flags are set, and effect 3 follows flag 7.
 * goalSpeed[2] is not touched there and keeps its initial value. FixedUpdate advances each timer
 * at its goal speed and writes it to the material.
 */
using UnityEngine;

public class FreqEffector : MonoBehaviour
{
    Renderer _rend;
    string[] vectFreqName = { "Vector1_B003A86A", "Vector1_4F05D51F", "Vector1_E703E41E", "Vector1_ABA17028" };

    public float[] timer = { 0, 0, 0, 0 };

    public float[] timerToStop = { 0.2f, 0.2f, 0.2f, 0.2f };

    public float[] highSpeed = { 1, 1, 1, 1 };
    public float[] lowSpeed = { 0, 0, 0, 0 };
    public float[] lastSpeed = { 0, 0, 0, 0 };
    public float[] goalSpeed = { 0, 0, 0, 0 };
    float[] actualSpeed = { 0, 0, 0, 0 };


    public float[] paramArray = { 0, 0, 0, 0 };

    public bool[] state = new bool[8];
    public bool[] effectState = new bool[4];



    // Start is called before the first frame update
    void Start()
    {
        _rend = GetComponent<Renderer>();
    }

    public void changeState(bool[] newState)
    {
        // newState must have at least eight entries.
        for (int i = 0; i < 8; i++)
        {
            state[i] = newState[i];
        }

        if (state[0])
        {
            // lastSpeed is updated here only on an off-to-on change, but the off branch below
            // rewrites lastSpeed and goalSpeed on every call.
            if (!effectState[0])
            {
                effectState[0] = true;

                lastSpeed[0] = goalSpeed[0];
                goalSpeed[0] = highSpeed[0];

            }
        }
        else
        {
            effectState[0] = false;
            lastSpeed[0] = goalSpeed[0];
            goalSpeed[0] = lowSpeed[0];
        }

        int count = 0;

        for (int i = 0; i < 8; i++)
        {
            if (state[i])
            {
                count++;

            }
        }

        // E.g. flags 0, 1 and 3 set give a count of 3, which turns effect 1 on; two flags leave it
        // off.
        if (count> 2)
        {
            if (!effectState[1])
            {
                effectState[1] = true;

                lastSpeed[1] = goalSpeed[1];
                goalSpeed[1] = highSpeed[1];

            }
        }
        else
        {
            effectState[1] = false;
            lastSpeed[1] = goalSpeed[1];
            goalSpeed[1] = lowSpeed[1];
        }

        if (state[7])
        {
            if (!effectState[3])
            {
                effectState[3] = true;

                lastSpeed[3] = goalSpeed[3];
                goalSpeed[3] = highSpeed[3];

            }
        }
        else
        {
            effectState[3] = false;
            lastSpeed[3] = goalSpeed[3];
            goalSpeed[3] = lowSpeed[3];
        }
    
    
    }


    void FixedUpdate()
    {

        for (int i = 0; i< effectState.Length; i++)
        {
            // The speed jumps straight to the goal, with no easing from lastSpeed.
            actualSpeed[i] = goalSpeed[i];

            // The timer only grows, so the shader value holds while the speed is 0; e.g. speed 1
            // for 2 seconds adds 2.
            timer[i] += actualSpeed[i] * Time.deltaTime;

            _rend.material.SetFloat(vectFreqName[i], timer[i]);

       
        }
    }
}
