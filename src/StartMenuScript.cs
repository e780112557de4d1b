/*
 * Draws a level-select grid with IMGUI once StartButton_OnClick sets selectLevel; the X button
 * closes it. Build indices 2 to sceneCount-2 are shown as levels 1 upward. GameControl's
 * levelsStats, keyed by build index as a string, decides each button: white for passed, green for
 * the first level or one following a passed level, both loading the scene, and grey for the rest,
 * which only logs. levelVisit is a static list shared with SceneButtonScript.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class StartMenuScript : MonoBehaviour
{
    bool selectLevel;

    Scene[] scenes;
    

    public void OnGUI()
    {
        if (selectLevel)
        {
            float rx = Screen.width;
            float ry = Screen.height;


            GUIStyle styleWhite = new GUIStyle();
            styleWhite.alignment = TextAnchor.MiddleCenter;
            styleWhite.normal.textColor = Color.white;
            styleWhite.fontSize = 40;

            GUIStyle styleGrey = new GUIStyle();
            styleGrey.alignment = TextAnchor.MiddleCenter;
            styleGrey.normal.textColor = Color.gray;
            styleGrey.fontSize = 40;

            GUIStyle styleGreen = new GUIStyle();
            styleGreen.alignment = TextAnchor.MiddleCenter;
            styleGreen.normal.textColor = Color.green;
            styleGreen.fontSize = 40;


            GUI.backgroundColor = Color.black;
            GUILayout.BeginArea(new Rect(rx / 2 - 250, ry / 2 - 200, 500,400));
            GUILayout.BeginVertical();

            GUILayout.BeginHorizontal();

            if (GUILayout.Button("X", styleWhite, GUILayout.Width(50), GUILayout.Height(50)))
            {
                selectLevel = false;
            }


            // Rows hold ten indices: one opens at each multiple of ten and closes at each index
            // ending in 9, and the first row opens before the X button. With 15 scenes, indices 2
            // to 13 give rows X,2..9 and 10..13, the second closed after the loop.
            for (int i = 2; i < SceneManager.sceneCountInBuildSettings-1 ; i += 1)
            {
                if (i % 10 == 0)
                    GUILayout.BeginHorizontal();
                
                // The first level, index 2, turns green without a lookup of key 1, since (i-1) ==
                // 1 short-circuits the test.
                if(GameControl.control.levelsStats[i.ToString()].passed)
                {
                    if (GUILayout.Button((i-1).ToString(), styleWhite, GUILayout.Width(50), GUILayout.Height(50)))
                    {
                        Debug.Log("Loading level "+(i-1).ToString());
                        SceneManager.LoadScene(i);
                    }
                }
                else if((i-1) == 1 || !GameControl.control.levelsStats[i.ToString()].passed && GameControl.control.levelsStats[(i-1).ToString()].passed)
                {
                    if (GUILayout.Button((i - 1).ToString(), styleGreen, GUILayout.Width(50), GUILayout.Height(50)))
                    {
                        Debug.Log("Loading level " + (i - 1).ToString());
                        SceneManager.LoadScene(i);
                    }
                }
                else
                {
                    if (GUILayout.Button((i - 1).ToString(), styleGrey, GUILayout.Width(50), GUILayout.Height(50)))
                    {
                        Debug.Log("Level "+(i - 1).ToString() +" is not known");
                    }
                }
                

                if (i % 10 == 9)
                    GUILayout.EndHorizontal();
            }
            // Closes the last row unless its last index ended in 9.
            if ((SceneManager.sceneCountInBuildSettings - 2) % 10 != 9)
                GUILayout.EndHorizontal();


            GUILayout.EndVertical();
            GUILayout.EndArea();
        }

    }


    public void StartButton_OnClick()
    {
        Debug.Log("Load Level selection.");
        selectLevel = true;
    }


	public static List<string> levelVisit = new List<string>();

}
