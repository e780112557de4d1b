/*
 * Breaks up the children of this object in timed batches once launchDestruction is called. Every
 * timeForEachPart seconds, FixedUpdate takes numberDestructed random children out of a list. It
 * sends each one flying away from this object's start position through its
 * AnimationDestructionPorteCube component, which every child must have.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationDestructionPorte : MonoBehaviour
{

    List<Transform> portePart;
    public float timeForEachPart =  0.3f;
    public bool activated;

    private float timer;
    public int numberDestructed = 3;

    private Vector3 baryCentre;



    // Start is called before the first frame update
    void Start()
    {
        // GetComponentsInChildren includes this object's own Transform first, at index 0.
        Transform[] ts = GetComponentsInChildren<Transform>();
        portePart = new List<Transform>(ts);
        baryCentre = gameObject.transform.position;
    }

    public void launchDestruction()
    {
        activated = true;

    }

    void destructOneBlock()
    {
        print(portePart.Count);
        if (portePart.Count > 1)
        {
            // The lower bound of 1 skips this object itself, and the int overload excludes the
            // upper bound; once only index 0 is left, further calls do nothing.
            int rand = Random.Range(1, portePart.Count);

            Transform t = portePart[rand];
            portePart.RemoveAt(rand);
            print(t.position -baryCentre);
            // The direction is the unnormalised offset from the centre, so farther pieces fly
            // faster.
            t.GetComponent<AnimationDestructionPorteCube>().launchCubeDirection(t.position - baryCentre);
        
        }
    
    }


    void FixedUpdate()
    {
        if (activated)
        {
            timer += Time.deltaTime;

            if (timer > timeForEachPart)
            {
                for (int i = 0; i < numberDestructed; i++)
                {
                    destructOneBlock();

                }
                timer = 0;
            }
         

        }
    }
}
