/*
 * Plays the player's light and death sound effects from the Animator bools "light", "started" and
 * "dead". It needs at least two AudioSources on this object. Turning the light on plays clip 0 on
 * the first source at full volume and fades the second; turning it off plays clip 1 on the second
 * at 0.3 and fades the first. The musicLight and musicNight flags make each switch play once per
 * change. On death both sources stop and the death clip plays once, until ResetSoundEffects
 * re-arms it.
 */
using UnityEngine;

public class PlayerGroupSoundManager : MonoBehaviour
{
    AudioSource[] efxSources;
    AudioSource efxSource;
    AudioSource efxSource2;

    bool inFadeOut = false;
    bool inFadeOut2 = false;

    AudioClip[] listClip;
    Animator anim;

    bool musicNight;
    bool musicLight;
    bool lighton;
    bool started = false;
    bool dead = false;

    bool alreadyDead = false;

    float waitingTime = 0f;


    public void Awake()
    {
        listClip = new AudioClip[3]
        {
            (AudioClip)Resources.Load("Bruits NAVI/Light_off"),
            (AudioClip)Resources.Load("Bruits NAVI/Cone_open"),
            (AudioClip)Resources.Load("Bruits NAVI/mort1"),
        };
    }

    public void Start()
    {
        efxSources = GetComponents<AudioSource>();
        efxSource = efxSources[0];
        efxSource2 = efxSources[1];
        anim = GetComponent<Animator>();
    }


    // Update is called once per frame
    public void FixedUpdate()
    {
        waitingTime += Time.deltaTime;
        lighton = anim.GetBool("light");
        started = anim.GetBool("started");
        dead = anim.GetBool("dead");


        // Waiting 0.2 s after the last switch sound keeps quick toggles from stacking clips. Both
        // flags start false, so the first eligible step plays one clip.
        if (!dead && started && waitingTime > 0.2f)
        {
            if (lighton && !musicLight)
            {
                inFadeOut = false;
                inFadeOut2 = true;
                efxSource.Stop();
                efxSource.volume = 1f;
                PlaySingle(efxSource, listClip[0]);
                musicNight = false;
                musicLight = true;
                waitingTime = 0f;
            } 
            if (!lighton && !musicNight)
            {
                inFadeOut = true;
                inFadeOut2 = false;
                efxSource2.Stop();

                efxSource2.volume = 0.3f;
                PlaySingle(efxSource2, listClip[1]);
                musicLight = false;
                musicNight = true;
                waitingTime = 0f;
            }

            inFadeOut = FadeOut(efxSource, inFadeOut);
            inFadeOut2 = FadeOut(efxSource2, inFadeOut2);

            // Wrapping to 1 keeps the timer above the 0.2 threshold while stopping it from growing
            // without bound.
            if (waitingTime > 60)
            {
                waitingTime = 1;
            }   
        }

        if (dead && !alreadyDead)
        {
            efxSource.Stop();
            efxSource2.Stop();
            efxSource.volume = 0.4f;
            PlaySingle(efxSource, listClip[2]);
            alreadyDead = true;
        }
    }

    public void PlaySingle(AudioSource source, AudioClip clip)
    {
        source.PlayOneShot(clip);
    }

    /// <summary>
    /// Lowers volume by 0.1 per call while above 0.1, then returns false to end the fade. Starting
    /// from 1, this takes about nine steps. The source is not stopped, and the volume is set again
    /// before the next play.
    /// </summary>
    public bool FadeOut(AudioSource source, bool fadeOut)
    {
        if (fadeOut)
        {
            if (source.volume > 0.1f)
            {
                source.volume -= 0.1f;
            }
            else
            {
                fadeOut = !fadeOut;
            }
        }
        return fadeOut;
    }

    public void ResetSoundEffects()
    {
        alreadyDead = false;
    }
}
