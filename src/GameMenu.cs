/*
 * Runs the main menu. Start locates each panel and the level generator, restores the HD and
 * keyboard or joystick choices from GameControl, then leaves only the main panel active. Button
 * handlers switch panels, write options back to GameControl and start a new game. A new game loads
 * the cinematic scene in the background with activation held back, while Update fades an image to
 * black and the sound down; only LoadNewGame lets the scene in. Update also maps the Cancel axis
 * to going back, with a half-second cooldown.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameMenu : MonoBehaviour {

    private GameObject MainMenu;
    private GameObject OptionsMenu;
    private GameObject LevelMenu;
    private GameObject WorldMenu;
    private GameObject CreditsMenu;

    private SpriteRenderer logoRenderer;

    public Color selectedColor = Color.green;

    private List<GameObject> levelButtons;

    private bool inWorldMenu;
    public Image fadeOutImage;
    private bool startingNewGame = false;
    private float fadeOutTimer;
    private AsyncOperation async;
    public AudioSource fadeOutSound;

    public int maxLevelsPerWorld = 20;

    private bool cooldown = false;

    private AnimationLevel levelGenerator;

    void Start () {
        // Panels are found while still active, as GameObject.Find skips inactive objects; they are
        // hidden only afterwards.
        MainMenu = GameObject.Find("MainMenu");
        OptionsMenu = GameObject.Find("OptionsMenu");
        LevelMenu = GameObject.Find("LevelMenu");
        WorldMenu = GameObject.Find("WorldMenu");
        CreditsMenu = GameObject.Find("CreditsMenu");

        levelGenerator = GameObject.Find("LevelGenerator").GetComponent<AnimationLevel>();

        levelButtons = new List<GameObject>();
        // Buttons are looked up by the names level1 to levelN; a name with no active match adds
        // null to the list.
        for (int i = 1; i <= maxLevelsPerWorld; i++)
        {
            levelButtons.Add(GameObject.Find("level" + i));
        }

        logoRenderer = GameObject.Find("Logo").GetComponent<SpriteRenderer>();

        // Calling the click handlers syncs the button highlights with the saved flags; each
        // handler also rewrites its flag, and the HD and SD handlers set hdToogle too.
        if(GameControl.control.hd)
            HDButtonClick();
        else
            SDButtonClick();


        if (GameControl.control.joystick)
            JoystickButtonClick();
        else
            KeyBoardButtonClick();



        OptionsMenu.SetActive (false);
        LevelMenu.SetActive(false);
        WorldMenu.SetActive(false);
        CreditsMenu.SetActive(false);

        MainMenu.SetActive (true);


    }

    // Update is called once per frame
    void Update () {

		if(Input.GetAxis("Cancel") != 0 && !cooldown)
        {
            if (inWorldMenu)
                ReturnToLevelMenu();
            else
                ReturnButtonClick();

            // Invoke runs on scaled time, so ResetCooldown waits half a second of game time before
            // Cancel is read again.
            Invoke("ResetCooldown", 0.5f);
            cooldown = true;

        }

        if(startingNewGame)
        {
            fadeOutTimer += Time.deltaTime;
            if(fadeOutImage)
                fadeOutImage.color = Color.Lerp(fadeOutImage.color, Color.black, 3 * Time.deltaTime);
            if(fadeOutSound)
                fadeOutSound.volume = Mathf.Lerp(fadeOutSound.volume, 0, 2 * Time.deltaTime);

            // Without a fade image the scene is let in at once; otherwise it waits for black or
            // two seconds, since a Lerp at 3×deltaTime per frame only approaches black.
            if(!fadeOutImage)
                LoadNewGame();
            else if(fadeOutImage.color == Color.black || fadeOutTimer >= 2)
                LoadNewGame();

        }
	}

    public void QuitButton_OnClick()
    {
        Debug.Log("Return to windows.");
        GameControl.control.Save();
        Application.Quit();
    }

    public void NewGameClick()
    {
        Debug.Log("Start New Game");
        startingNewGame = true;

        // With allowSceneActivation false the scene loads but cannot replace the menu until
        // LoadNewGame sets it true.
        async = SceneManager.LoadSceneAsync(GameControl.control.cinematicLevel);
        async.allowSceneActivation = false;

    }

    /// <summary>
    /// Needs NewGameClick to have run first, since async is only set there.
    /// </summary>
    public void LoadNewGame()
    {
        GameControl.control.Save();
        async.allowSceneActivation = true;
    }

    public void OptionsMenuClick()
    {
        MainMenu.SetActive(false);
        OptionsMenu.SetActive(true);
    }

    public void CreditMenuClick()
    {
        MainMenu.SetActive(false);
        CreditsMenu.SetActive(true);
    }

    public void LevelMenuClick()
    {
        MainMenu.SetActive (false);
        LevelMenu.SetActive (true);
        logoRenderer.enabled = false;
    }

    public void LevelSelectMenu(int world)
    {
        levelGenerator.ClearTriangles();

        // ReturnToLevelMenu undoes this turn with -90°, so the two calls must stay paired;
        // Update's inWorldMenu check keeps them so.
        Camera.main.transform.Rotate(new Vector3(90, 0, 0));
        inWorldMenu = true;
        LevelMenu.SetActive(false);
        levelGenerator.GenerateForWorld(world);
    }

    public void ReturnToLevelMenu()
    {
        Camera.main.transform.Rotate(new Vector3(-90, 0, 0));
        inWorldMenu = false;
        LevelMenu.SetActive(true);
    }

    public void ReturnButtonClick()
    {
        OptionsMenu.SetActive(false);
        LevelMenu.SetActive(false);
        WorldMenu.SetActive(false);
        CreditsMenu.SetActive(false);

        logoRenderer.enabled = true;
        MainMenu.SetActive(true);
    }

    public void HDButtonClick()
    {
        GameObject.Find("HDButton").GetComponent<Image>().color = selectedColor;
        GameObject.Find("SDButton").GetComponent<Image>().color = Color.white;

        GameControl.control.hd = true;
        GameControl.control.hdToogle = true;
    }

    public void SDButtonClick()
    {
        GameObject.Find("HDButton").GetComponent<Image>().color = Color.white;
        GameObject.Find("SDButton").GetComponent<Image>().color = selectedColor;

        GameControl.control.hd = false;
        GameControl.control.hdToogle = true;
    }


    public void JoystickButtonClick()
    {
        GameObject.Find("KeyBoardButton").GetComponent<Image>().color = Color.white;
        GameObject.Find("JoystickButton").GetComponent<Image>().color = selectedColor;


        GameControl.control.joystick = true;
    }

    public void KeyBoardButtonClick()
    {
        GameObject.Find("KeyBoardButton").GetComponent<Image>().color = selectedColor;
        GameObject.Find("JoystickButton").GetComponent<Image>().color = Color.white;


        GameControl.control.joystick = false;
    }

    private void ResetCooldown()
    {
        cooldown = false;
    }


}
