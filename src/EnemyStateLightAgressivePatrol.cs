/*
 * An enemy that, when lit, starts a looping attack sound and switches to chasing the player if the
 * light's priority reaches lightTreshold.
 */
using UnityEngine;

public class EnemyStateLightAgressivePatrol : AbstractEnnemi
{
    private AudioSource efxSource;
    private AudioClip[] listClip;
    private bool soundPlaying = false;
    public int lightTreshold = 1;

    protected override void Lighted(Color color, GameObject emetor, int priority) {
        // soundPlaying is never cleared here, so the clip is loaded and started only on the first
        // lit call.
        if (!soundPlaying)
        {
            efxSource = GetComponent<AudioSource>();
            listClip = new AudioClip[]{
                (AudioClip)Resources.Load ("Bruits NAVI/Ball_attack1")
            };

            efxSource.Stop();
            efxSource.clip = listClip[0];
            efxSource.Play();
            efxSource.loop = true;
            soundPlaying = true;
        }

        if (priority >= lightTreshold)
        {
            currentState.ToChasePlayerState();
        }
        else
        {
            Nighted(color, emetor);
        }
    }

    protected override void Nighted(Color color, GameObject emetor) {}
}
