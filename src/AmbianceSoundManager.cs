/*
 * Cross-fades between two ambience AudioSources on this object whenever the Animator on the object
 * named "Platform" turns its "moving" bool on. Each physics step FixedUpdate reads that flag. On
 * the first step of each moving period it swaps which ambience counts as playing and sets the
 * matching fade flags. FadeOut and FadeIn then move the volumes a little on every step and clear
 * their flags once done. The object needs at least two AudioSources, and index 0 is the first
 * ambience.
 */
using UnityEngine;

public class AmbianceSoundManager : MonoBehaviour
{

	AudioSource[] efxSources;

	Animator anim;
	
	private bool moving;
	private bool firstAmbiancePlaying = true;
	private bool secondAmbiancePlaying;
	
	private bool firstAmbianceInFadeOut = false;
	private bool secondAmbianceInFadeOut = false;
	
	private bool firstAmbianceInFadeIn = false;
	private bool secondAmbianceInFadeIn = false;	

	/// <summary>
	/// Allows one swap per moving period; it is reset only when "moving" goes false, so a long move
	/// does not toggle back and forth.
	/// </summary>
	private bool alreadyChanged;

	public void Start()
	{
		efxSources = GetComponents <AudioSource>();

		anim = GameObject.Find("Platform").GetComponent<Animator>();
	}
	
	public void FixedUpdate () 
	{
		moving = anim.GetBool("moving");

		if (moving == false)
		{
			alreadyChanged = false;
		}

		else if (moving == true)
		{
			if (alreadyChanged == false)
			{
				if (firstAmbiancePlaying == true)
				{
					firstAmbianceInFadeOut = true;
					secondAmbianceInFadeIn = true;
					// Clearing the opposite flags stops any fade left over from the previous swap,
					// so neither source is pushed both up and down at once.
					firstAmbianceInFadeIn = false;
					secondAmbianceInFadeOut = false;

					firstAmbiancePlaying = false;
					secondAmbiancePlaying = true;
					alreadyChanged = true;
				}

				else if (secondAmbiancePlaying == true)
				{
					secondAmbianceInFadeOut = true;
					firstAmbianceInFadeIn = true;
					secondAmbianceInFadeIn = false;
					firstAmbianceInFadeOut = false;

					secondAmbiancePlaying = false;
					firstAmbiancePlaying = true;
					alreadyChanged = true;
				}
			}
			
		}

		// Each call returns the flag to store back, which is false once that fade has reached its
		// end.
		firstAmbianceInFadeOut = FadeOut(efxSources[0], firstAmbianceInFadeOut);
		secondAmbianceInFadeOut = FadeOut(efxSources[1], secondAmbianceInFadeOut);
		
		firstAmbianceInFadeIn = FadeIn(efxSources[0], firstAmbianceInFadeIn);
		secondAmbianceInFadeIn = FadeIn(efxSources[1], secondAmbianceInFadeIn);
	}


    /// <summary>
    /// Lowers the volume by 0.3 per second until it falls to 0.05 or below, then snaps it to 0 and
    /// returns false; a fade from 1 takes about 3.2 seconds.
    /// </summary>
    public bool FadeOut(AudioSource source, bool inFadeOut)
    {
		bool fadeOut = inFadeOut;
		
		if (fadeOut == true)
		{
			if (source.volume > 0.05f)
			{
				source.volume -= 0.3f * Time.deltaTime;
			}
			else
			{
				source.volume = 0.0f;
				fadeOut = !fadeOut;
			}
		}
		return fadeOut;
    }
    
    /// <summary>
    /// Mirror of FadeOut: raises the volume by 0.3 per second until it reaches 0.95, then snaps it
    /// to 1 and returns false.
    /// </summary>
    public bool FadeIn(AudioSource source, bool inFadeIn)
    {
		bool fadeIn = inFadeIn;
		
        if (fadeIn == true)
        {
            if (source.volume < 0.95f)
            {
                source.volume += 0.3f * Time.deltaTime;
            }
            else
            {
                source.volume = 1.0f;
				fadeIn = !fadeIn;
            }
        }
        return fadeIn;
    }
}
