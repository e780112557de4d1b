/*
 * Runs the start scene's main menu: option buttons that save and restore the HD, SD and joystick
 * settings, the new-game fade that saves before loading the next scene, and panel navigation with
 * Cancel. Hover, font, selection and fade helpers are tested on their own. Resetting the host onto
 * the same data folder restarts the game, so what the second StartMenu shows comes from the save
 * file.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The main menu, as the start scene holds it.
public class MenuTests : GameTest
{
    /// <summary>
    /// Green marks the chosen option and white the other one.
    /// </summary>
    static Color ButtonColor(string name) => GameObject.Find(name).GetComponent<Image>().color;
    static bool PostProcessing => Object.FindObjectOfType<PostProcessingBehaviour>().enabled;

    /// <summary>
    /// Registers the start scene, starts build index 0 and runs one frame so the menu is set up
    /// before any click.
    /// </summary>
    void StartMenu()
    {
        StartScene.Register();
        Host.Start(0);
        Host.Step();
    }

    [Fact]
    public void MenuAppliesSavedOptionsAndNewGameSavesBeforeLoading()
    {
        StartMenu();
        Assert.True(Host.Click("SDButton"));
        Assert.True(Host.Click("JoystickButton"));
        Assert.True(Host.Click("Quit"));
        Assert.True(Host.Quit);

        // Restart on the same data folder; the options chosen before quitting must come back.
        Host.Reset();
        Host.DataPath(dataPath);
        StartMenu();
        Assert.False(GameControl.control.hd);
        Assert.Equal(Color.green, ButtonColor("SDButton"));
        Assert.Equal(Color.white, ButtonColor("HDButton"));
        Assert.Equal(Color.green, ButtonColor("JoystickButton"));
        Assert.False(PostProcessing);

        Host.Click("HDButton");
        Host.Step();
        Assert.True(GameControl.control.hd);
        Assert.Equal(Color.green, ButtonColor("HDButton"));
        Assert.True(PostProcessing);

        // The save is deleted first, so a save file that appears later can only come from the new
        // game. After 90 frames the menu is still in StartScene with no save; 15 frames later
        // EndLevelScene is loaded and the save records hd as true.
        File.Delete(SavePath);
        GameControl.control.cinematicLevel = 1;
        Object.FindObjectOfType<GameMenu>().fadeOutImage = Make<Image>("Fade");
        Host.Click("NewGame");
        Host.Step(90);
        Assert.Equal("StartScene", SceneManager.GetActiveScene().name);
        Assert.False(File.Exists(SavePath));
        Host.Step(15);
        Assert.Equal("EndLevelScene", SceneManager.GetActiveScene().name);
        Assert.Contains("\"hd\":true", File.ReadAllText(SavePath));
    }

    [Fact]
    public void PanelsOpenAndCancelGoesBackOncePerCooldown()
    {
        StartMenu();
        Host.Click("Levels");
        Assert.Null(GameObject.Find("MainMenu"));
        Host.Click("World2");
        Assert.Null(GameObject.Find("LevelMenu"));
        // Choosing World2 pitches the main camera to 90 degrees.
        Assert.Equal(90f, Camera.main.transform.rotation.eulerAngles.x, 1);

        // Holding Cancel goes back one panel per cooldown: after 10 frames only to the level menu,
        // and 20 frames later on to the main menu, with the camera level again.
        Host.Axis("Cancel", 1);
        Host.Step(10);
        Assert.NotNull(GameObject.Find("LevelMenu"));
        Assert.Null(GameObject.Find("MainMenu"));
        Host.Step(20);
        Assert.NotNull(GameObject.Find("MainMenu"));
        Assert.Null(GameObject.Find("LevelMenu"));
        Assert.Equal(0f, Camera.main.transform.rotation.eulerAngles.x, 1);

        Host.Axis("Cancel", 0);
        Host.Click("Options");
        Assert.NotNull(GameObject.Find("OptionsMenu"));
        Host.Click("Return");
        Assert.Null(GameObject.Find("OptionsMenu"));
        Assert.NotNull(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void HoverSelectAndFadeHelpers()
    {
        // The fade is expected to destroy itself within the 200 frames run at the end.
        var fade = Make<FadeIn>("FadeIn");
        fade.image = Make<Image>("Black");
        fade.image.color = Color.black;

        var hover = Make<UiButtonImageAnimator>("Button");
        hover.normalButton = new GameObject("Normal");
        hover.HighlightedButton = new GameObject("Highlighted");
        // With fontMode on, the child label switches between the idle and hint fonts as the
        // pointer enters and leaves.
        var font = hover.gameObject.AddComponent<GUIButtonChangeFont>();
        font.fontMode = true;
        font.FontIdle = new Font();
        font.FontHint = new Font();
        var label = Make<Text>("Label", parent: hover.transform);

        var selector = Make<InputMenuSelector>("Selector");
        selector.eventSystem = Make<EventSystem>("EventSystem");
        selector.selectedObject = hover.gameObject;
        Host.Step();
        Assert.Same(font.FontIdle, label.font);

        ExecuteEvents.Execute<IPointerEnterHandler>(hover.gameObject, new PointerEventData(), (h, d) => h.OnPointerEnter((PointerEventData)d));
        Assert.False(hover.normalButton.activeSelf);
        Assert.True(hover.HighlightedButton.activeSelf);
        Assert.Same(font.FontHint, label.font);
        ExecuteEvents.Execute<IPointerExitHandler>(hover.gameObject, new PointerEventData(), (h, d) => h.OnPointerExit((PointerEventData)d));
        Assert.True(hover.normalButton.activeSelf);
        Assert.Same(font.FontIdle, label.font);

        // Down on the vertical axis selects the configured object. A cleared selection stays
        // cleared until the selector is disabled and enabled again.
        Host.Axis("Vertical", -1);
        Host.Step();
        Assert.Same(hover.gameObject, selector.eventSystem.currentSelectedGameObject);
        selector.eventSystem.SetSelectedGameObject(null);
        Host.Step();
        Assert.Null(selector.eventSystem.currentSelectedGameObject);
        selector.gameObject.SetActive(false);
        selector.gameObject.SetActive(true);
        Host.Step();
        Assert.Same(hover.gameObject, selector.eventSystem.currentSelectedGameObject);

        Host.Step(200);
        Assert.False(fade);
    }
}
