/*
 * Plays an intro video into a render texture and then moves to the first tutorial level. A state
 * machine in Update waits one second, starts the video and fades the overlay image out. At 41.5
 * seconds it pauses the video while the level loads in the background with activation held, fades
 * to black, and resumes the video four seconds later. The level is loaded and the held load
 * released when the video's end event fires, or at any time if Cancel or Start is pressed.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Cinematique : MonoBehaviour
{
    public VideoClip cinematique;
    public AudioSource cinematiqueSound;

    private VideoPlayer videoPlayer;

    public Image fadeInImage;
    public RenderTexture textTarget;
    enum CinematiqueState
    {
        NotPlaying = 0,
        Playing = 1,
        Paused = 2,
        Out = 3,
    }

    /// <summary>
    /// Counts up through both NotPlaying and Playing, so the overlay fade starts 1.5 seconds after
    /// the video does.
    /// </summary>
    private float fadeInTimer;
    AsyncOperation async;
    private float fadeOutTimer;
    CinematiqueState currentState;
    // Start is called before the first frame update
    void Start()
    {
        GameObject camera = GameObject.Find("Main Camera");
        // The player is added to the main camera at runtime and does not loop, so loopPointReached
        // marks the single end of the video.
        videoPlayer = camera.AddComponent<VideoPlayer>();
        videoPlayer.playOnAwake = false;
        videoPlayer.clip = cinematique;
        videoPlayer.frame = 0;
        videoPlayer.isLooping = false;

        videoPlayer.loopPointReached += EndReached;

        videoPlayer.renderMode = VideoRenderMode.RenderTexture;
        videoPlayer.targetTexture = textTarget;

        cinematiqueSound.PlayOneShot(cinematiqueSound.clip);
        currentState = CinematiqueState.NotPlaying;
    }

    // Update is called once per frame
    void Update()
    {
        // Skipping loads the level at once and, as EndReached does, lets a held async load finish.
        if (Input.GetAxis("Cancel") != 0 || Input.GetAxis("Start") != 0)
        {
            SceneManager.LoadScene(GameControl.control.tutoLevels[0]);
            if (async != null) async.allowSceneActivation = true;
        }
        switch (currentState)
        {
            case CinematiqueState.NotPlaying:
                fadeInTimer += Time.deltaTime;
                if (fadeInTimer >= 1.0f)
                {
                    videoPlayer.Play();
                    currentState = CinematiqueState.Playing;

                }
                break;
            case CinematiqueState.Playing:
                {
                    fadeInTimer += Time.deltaTime;
                    if (fadeInTimer >= 2.5f)
                    {
                        fadeInImage.color = Color.Lerp(fadeInImage.color, Color.clear, 3.0f * Time.deltaTime);
                    }
                    // videoPlayer.time is the playback position in seconds.
                    if (videoPlayer.time >= 41.5)
                    {
                        videoPlayer.Pause();
                        async = SceneManager.LoadSceneAsync(GameControl.control.tutoLevels[0]);
                        // Holds the loaded scene back until skipping or EndReached allows
                        // activation.
                        async.allowSceneActivation = false;
                        currentState = CinematiqueState.Paused;
                    }
                    break;
                }
            case CinematiqueState.Paused:
                fadeOutTimer += Time.deltaTime;

                // Paused lasts four seconds: the fade to black runs from 2 s, then the video
                // resumes and the state moves to Out, where Update does nothing until the end
                // event.
                if (fadeOutTimer >= 2f)
                {
                    fadeInImage.color = Color.Lerp(fadeInImage.color, Color.black, 3.0f * Time.deltaTime);
                }
                if (fadeOutTimer >= 4f)
                {
                    videoPlayer.Play();
                    currentState = CinematiqueState.Out;
                }
                break;
            case CinematiqueState.Out:
                break;
        }
    }

    void EndReached(UnityEngine.Video.VideoPlayer vp)
    {
        SceneManager.LoadScene(GameControl.control.tutoLevels[0]);
        async.allowSceneActivation = true;
    }
}
