/*
 * Plays the cone's sound cues by watching its Animator's opening, inRotation, closing and started
 * bools on each fixed update. Awake loads the three clips from Resources. Each music flag lets its
 * clip play once per phase. Entering a phase clears the flag of the phase before it, so the next
 * open, rotate and close cycle can sound again.
 */
using UnityEngine;

public class EnemyConeSoundManager : MonoBehaviour
{
    private AudioSource efxSource;
    private AudioClip[] listClip;
    Animator anim;
    bool opening;
    bool closing;
    bool inRotation;
    bool musicOpening;
    bool musicRotation;
    bool musicClosing;
    bool started;

    public void Awake()
    {
        listClip = new AudioClip[]{ (AudioClip)Resources.Load("Bruits NAVI/Light_on"),
                (AudioClip)Resources.Load("Bruits NAVI/Cone_warn"),
                (AudioClip)Resources.Load("Bruits NAVI/Cone_close")};
    }

    // Start is called before the first frame update    
    public void Start()
    {
        
        efxSource = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
    }

    public void FixedUpdate()
    {

        opening = anim.GetBool("opening");
        closing = anim.GetBool("closing");
        inRotation = anim.GetBool("inRotation");
        started = anim.GetBool("started");
        if (started)
        {
            // Flags rotate in order: opening clears musicClosing, rotation clears musicOpening,
            // and closing clears musicRotation. Volume drops from 1 to 0.4 to 0.2 across the
            // cycle.
            if (opening && !musicOpening)
            {
                efxSource.volume = 1f;
                PlaySingle(listClip[0]);
                musicOpening = true;
                musicClosing = false;
            }
            if (inRotation && !musicRotation)
            {
                efxSource.volume = 0.4f;
                PlaySingle(listClip[1]);
                musicRotation = true;
                musicOpening = false;
            }
            if (closing && !musicClosing)
            {
                efxSource.Stop();
                efxSource.volume = 0.2f;
                PlaySingle(listClip[2]);
                musicClosing = true;
                musicRotation = false;
            }
        }
    }
    public void PlaySingle(AudioClip clip)
    {
        efxSource.PlayOneShot(clip);
    }
}
