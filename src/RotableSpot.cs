/*
 * A Spot that the player turns while interacting. Each Interact call rotates it by rotationSpeed
 * scaled by the "Interact" axis. The interaction clip plays on the first call, then again only
 * when more than 5 s have passed since it last played. FixedUpdate advances the timer and wraps it
 * from 60 back to 1.
 */
using UnityEngine;

public class RotableSpot : Spot
{
    public Vector3 rotationSpeed = new Vector3(0, 1, 0);
    AudioSource efxSource;
    AudioClip[] listClip;
    bool started = false;
    float waitingTime = 0f;

    protected void Awake()
    {
        listClip = new AudioClip[1]
        {
            (AudioClip)Resources.Load("Bruits NAVI/interaction1"),
        };
    }

    protected override void Start()
    {
        base.Start();
        efxSource = GetComponent<AudioSource>();
    }

    protected override void Interact()
    {
        base.Interact();
        // The square is rotated around the Y-Axis by the amount specified. 
        transform.Rotate((rotationSpeed) * Input.GetAxis("Interact"));
        if (!started)
        {
            PlaySingle(listClip[0]);
            waitingTime = 0f;
            started = true;
        }
        // On the first call started was just set and waitingTime is 0, so this test fails and the
        // clip is not played twice.
        if (started && waitingTime > 5f)
        {
            PlaySingle(listClip[0]);
            waitingTime = 0f;

        }
    }

    public void FixedUpdate()
    {
        waitingTime += Time.deltaTime;
        if (waitingTime > 60)
        {
            waitingTime = 1;
        }
    }

    public void PlaySingle(AudioClip clip)
    {
        efxSource.PlayOneShot(clip);
    }
}
