/*
 * Plays a movement clip once each time the Animator's "moving" flag turns on, using the
 * AudioSource and Animator on the same object.
 */
using UnityEngine;

public class MovingPlatformSoundManager : MonoBehaviour
{

    private AudioSource efxSource;
    private AudioClip[] listClip;
    private Animator anim;
    private bool moving;
    private bool musicMoving;


    public void Awake()
    {
        listClip = new AudioClip[] { (AudioClip)Resources.Load("Bruits NAVI/Platform_moving") };
    }

    public void Start()
    {
        efxSource = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
    }

    public void FixedUpdate()
    {
        moving = anim.GetBool("moving");
        // musicMoving makes this edge-triggered: one clip per move, rearmed when moving goes back
        // to false.
        if (moving && !musicMoving)
        {
            PlaySingle(listClip[0]);
            musicMoving = true;
        }

        if (!moving && musicMoving)
        {
            musicMoving = false;
        }
    }

    public void PlaySingle(AudioClip clip)
    {
        efxSource.PlayOneShot(clip);
    }
}
