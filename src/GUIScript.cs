/*
 * Draws the in-game overlay and toggles a pause state. Each OnGUI pass reads the player's colour
 * list and current index from PlayerLightColorControl and shows the next, current and previous
 * colours as three stacked symbols. With debug set, it also prints the current level's stats from
 * GameControl. Escape in Update switches between Pause and Resume, which show or hide the
 * PauseMenu object and set Time.timeScale. Restart and Quit reset the pause state and time scale
 * before loading a scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GUIScript : MonoBehaviour {

    private bool m_paused;

    public GUISkin guiSkin;
    public Texture guiBackgroundTexture;
    public Font guiFont;

    public bool debug = true;
    
    private GameObject player;
    private PlayerLightColorControl playerColorControl;
    private List<Color> possiblePlayerColor;
    private int actualPlayerColorIndex;
    Color previousPlayerColor;
    Color actualPlayerColor;
    Color nextPlayerColor;

    private GameObject pauseMenu;

    // Use this for initialization
    void Start () {

        // Start needs an active object named PlayerGroup with a PlayerLightColorControl below it;
        // without one, the next lines throw.
        player = GameObject.Find("PlayerGroup");
        playerColorControl = player.GetComponentInChildren<PlayerLightColorControl>();
        possiblePlayerColor = playerColorControl.getColors();

        guiSkin.font = guiFont;

        // GameObject.Find only returns active objects, so the menu is looked up before it is
        // deactivated, and Pause can show it again through this stored reference.
        pauseMenu = GameObject.Find("PauseMenu");
        pauseMenu.SetActive(false);
    }
	

    void OnGUI()
    {

        //Affichage de la couleur actuelle
        // Read again each pass, since unlocking a colour rebuilds the list.
        possiblePlayerColor = playerColorControl.getColors();
        // With one colour or none the wheel is not drawn, as there is nothing to cycle to.
        if (possiblePlayerColor.Count > 1)
        {

            //Calcul des couleurs
            actualPlayerColorIndex = playerColorControl.getActualColor();
            // Adding Count before the modulo keeps the index non-negative, since C# % keeps the
            // sign: with 3 colours and index 0, previous is (0-1+3)%3 = 2 and next is 1.
            previousPlayerColor = possiblePlayerColor[(actualPlayerColorIndex - 1 + possiblePlayerColor.Count) % possiblePlayerColor.Count];
            actualPlayerColor = possiblePlayerColor[actualPlayerColorIndex];
            nextPlayerColor = possiblePlayerColor[(actualPlayerColorIndex + 1) % possiblePlayerColor.Count];

            //Affichage
            GUILayout.BeginArea(new Rect(Screen.width - 50, 10, 100, 100));
            GUILayout.BeginVertical();

            GUIStyle styleGUI = new GUIStyle();

            //Affichage du symbole supérieur
            styleGUI.normal.textColor = nextPlayerColor;
            GUILayout.Label("▲", styleGUI);

            //Affichage du symbole actuel
            styleGUI.normal.textColor = actualPlayerColor;
            GUILayout.Label("▪", styleGUI);

            //Affichage du symbole inférieur
            styleGUI.normal.textColor = previousPlayerColor;
            GUILayout.Label("▼", styleGUI);

            GUILayout.EndVertical();
            GUILayout.EndArea();
        }

        

        if (debug)
        {
            //Affichage de debug
            GUILayout.BeginArea(new Rect(10, 10, 300, 200));
            GUILayout.BeginVertical();


            GUILayout.Label("Level id : " + GameControl.control.currentLevel.id);
            GUILayout.Label("Level name : " + GameControl.control.currentLevel.title);
            GUILayout.Label("Level passed : " + GameControl.control.currentLevel.passed);

            // Best values are appended only once the level has been passed.
            string temp = (GameControl.control.currentLevel.passed) ? " (Best : " + GameControl.control.currentLevel.timeBest + " )" : string.Empty;

            GUILayout.Label("Level time : " + GameControl.control.currentLevel.time + temp);

            temp = (GameControl.control.currentLevel.passed) ? " (Best : " + GameControl.control.currentLevel.deathsBest + " )" : string.Empty;

            GUILayout.Label("Level deaths : " + GameControl.control.currentLevel.deaths + temp);

            //Affichage debug fin de jeu
            if (SceneManager.GetActiveScene().buildIndex < 0 || SceneManager.GetActiveScene().buildIndex >= SceneManager.sceneCountInBuildSettings)
            {
                // A build index outside 0 to sceneCount-1 means the running scene is not in the
                // build list.
                GUILayout.Label("Current level is not part of the game.");
            }
            

            GUILayout.EndVertical();
            GUILayout.EndArea();
        }


    }


    // Update is called once per frame
    void Update () {
	    if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(!m_paused)
            {
                Pause();
            }
            else
            {
                Resume();
            }
        }
	}

    void Pause()
    {
        Debug.Log("Game has been paused.");
        m_paused = true;
        pauseMenu.SetActive(true);
        // A time scale of zero stops deltaTime-driven motion and physics, while Update and OnGUI
        // keep running so Escape can still resume.
        Time.timeScale = 0;
    }

    void Resume()
    {
        Debug.Log("Game has been resumed.");
        m_paused = false;
        pauseMenu.SetActive(false);
        Time.timeScale = 1;
    }

    void Restart()
    {
        Debug.Log("Reloading the level.");
        m_paused = false;
        // Time.timeScale is global and survives scene loads, so it is reset to 1 before loading; a
        // restart counts as one more death for the current level.
        Time.timeScale = 1;
        GameControl.control.currentLevel.deaths += 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void Quit()
    {
        Debug.Log("Returning to main screen.");
        m_paused = false;
        Time.timeScale = 1;
        GameControl.control.Save();
        SceneManager.LoadScene("StartScene");
    }
    


}
