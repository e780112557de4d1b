using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// J4: the IMGUI level picker, scene buttons and level buttons.
public class LevelPickerTests : GameTest
{
    [Fact]
    public void PickerShowsPassedNextAndUnknownLevelsAndLoadsTheClickedOne()
    {
        Scenes.Levels(6);
        Host.Start(0);
        var picker = new GameObject("Picker").AddComponent<StartMenuScript>();
        GameControl.control.levelsStats["2"].passed = true;
        picker.StartButton_OnClick();
        Host.Step();
        Assert.Equal(new[] { "[X] " + Color.white, "[1] " + Color.white, "[2] " + Color.green, "[3] " + Color.gray }, Host.Drawn);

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
        sceneButton.SetName("Assets/Scenes/Level 2.unity");
        Assert.Equal("Level 2", label.text);
        sceneButton.onClick();
        Host.Step();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("Assets/Scenes/Level 2.unity", StartMenuScript.levelVisit);

        GameControl.control.CYAN = Color.cyan;
        var levelButton = new GameObject("level1").AddComponent<LevelButton>();
        levelButton.gameObject.AddComponent<Button>();
        var text = new GameObject("Text").AddComponent<Text>();
        text.transform.SetParent(levelButton.transform);
        Host.Step();
        levelButton.ShowAsKnown(3, 1);
        Assert.Equal(new Color(0, 1, 1, 0.5f), text.color);
        Assert.True(Host.Click("level1"));
        Host.Step();
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }
}
