/*
 * Drives the level picker and the scene and level buttons against the build list from
 * Scenes.Levels. It checks what is drawn, which clicks load a scene and what is recorded as
 * visited. Level label n stands for build index n+1, as the clicks below show.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The IMGUI level picker, scene buttons and level buttons.
public class LevelPickerTests : GameTest
{
    [Fact]
    public void PickerShowsPassedNextAndUnknownLevelsAndLoadsTheClickedOne()
    {
        Scenes.Levels(6);
        Host.Start(0);
        var picker = new GameObject("Picker").AddComponent<StartMenuScript>();
        // Marking level key "2" as passed turns [1] white, makes [2] the next level in green and
        // leaves [3] gray; [X] closes the picker.
        GameControl.control.levelsStats["2"].passed = true;
        picker.StartButton_OnClick();
        Host.Step();
        Assert.Equal(new[] { "[X] " + Color.white, "[1] " + Color.white, "[2] " + Color.green, "[3] " + Color.gray }, Host.Drawn);
        Assert.DoesNotContain(Host.Log, line => line.StartsWith("Error"));

        // Clicking the gray [3] loads nothing, while clicking [2] loads build index 3.
        Host.ClickGui("3");
        Host.Step();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Host.ClickGui("2");
        Host.Step();
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void FirstLevelIsAlwaysNextAndXClosesThePicker()
    {
        Scenes.Levels(4);
        Host.Start(0);
        var picker = new GameObject("Picker").AddComponent<StartMenuScript>();
        picker.StartButton_OnClick();
        Host.Step();
        // With no level passed, [1] is the next level.
        Assert.Contains("[1] " + Color.green, Host.Drawn);
        Host.ClickGui("X");
        Host.Step(2);
        Assert.Empty(Host.Drawn);
    }

    [Fact]
    public void SceneAndLevelButtonsLoadTheirScenes()
    {
        Scenes.Levels(4);
        Host.Start(0);
        var sceneButton = new GameObject("SceneButton").AddComponent<SceneButtonScript>();
        var label = new GameObject("Label").AddComponent<Text>();
        label.transform.SetParent(sceneButton.transform);
        // SetName puts only the file name, without folder or extension, on the child label.
        sceneButton.SetName("Assets/Scenes/Level 2.unity");
        Assert.Equal("Level 2", label.text);
        // At half speed one frame in two runs no physics step; each arrow press still moves the list.
        Time.timeScale = 0.5f;
        // Two presses from the button's start position are expected to leave it at y 700.
        for (int i = 0; i < 2; i++)
        {
            Host.Key(KeyCode.DownArrow, true);
            Host.Step();
            Host.Key(KeyCode.DownArrow, false);
        }
        Assert.Equal(700f, sceneButton.transform.position.y);
        Time.timeScale = 1;
        // The click loads build index 2 and records the scene path in levelVisit.
        sceneButton.onClick();
        Host.Step();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("Assets/Scenes/Level 2.unity", StartMenuScript.levelVisit);

        GameControl.control.CYAN = Color.cyan;
        // The level button is inactive when the menu is built, and shown later.
        var button = new GameObject("level1");
        button.AddComponent<Button>();
        var text = new GameObject("Text").AddComponent<Text>();
        text.transform.SetParent(button.transform);
        button.SetActive(false);
        var levelButton = button.AddComponent<LevelButton>();
        Host.Step();
        // ShowAsKnown colours the text with the control's CYAN at half alpha.
        levelButton.ShowAsKnown(3, 1);
        Assert.Equal(new Color(0, 1, 1, 0.5f), text.color);
        Host.Step();
        Assert.True(Host.Click("level1"));
        Host.Step();
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }
}
