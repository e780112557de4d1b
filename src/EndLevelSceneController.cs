/*
 * Shows the results for the level just finished, reading GameControl's lastLevel to fill in the
 * world, level number, time and deaths. After a delay it loads the next build index, or scene 0
 * once the last build index is reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndLevelSceneController : MonoBehaviour
{
    int previousLevelId;
    int nextLevelId;
    public float delayInSeconds = 4.0f;
    // Start is called before the first frame update
    void Start()
    {
        previousLevelId = GameControl.control.lastLevel;
        // The level number is the position in its world's list plus one, so the third entry of
        // world 1 reads "1 ♦ 3".
        GameObject.Find("LevelID").GetComponent<Text>().text = GameControl.control.getWorldOfLevel(previousLevelId) + " ♦ "+(GameControl.control.getIdOfLevelInWorld(previousLevelId) + 1);
        GameObject.Find("ScoreTime").GetComponent<Text>().text = "- " + FormatTime(GameControl.control.levelsStats[previousLevelId.ToString()].time) + " -";
        GameObject.Find("ScoreDeaths").GetComponent<Text>().text = GameControl.control.levelsStats[previousLevelId.ToString()].deaths + " morts";
        StartCoroutine(LoadLevelAfterDelay(delayInSeconds));
    }

    string FormatTime(float time)
    {
        // Truncates to whole seconds first: 125.7 gives "2 min 5 s".
        int minutes = (int)time / 60;
        int seconds = (int)time % 60;
        return minutes + " min " + seconds + " s";
    }

    IEnumerator LoadLevelAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        int lastPlayableScene = SceneManager.sceneCountInBuildSettings;
        Debug.Log(previousLevelId + " - " + lastPlayableScene);
        // With 10 scenes in the build, a previous id of 9 or more goes to scene 0, while id 4
        // loads scene 5.
        if (previousLevelId >= lastPlayableScene - 1)
        {
            Debug.Log("End of the game reached. Return to main menu of to end cinematic.");
            SceneManager.LoadScene(0);
        }
        else
        {
            Debug.Log("Loading scene " + (previousLevelId + 1));
            SceneManager.LoadScene(previousLevelId + 1);
        }
    }
}
