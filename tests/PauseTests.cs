/*
 * Builds level scenes with Scenes.Levels and drives them through Host keys, axes and steps to
 * check pausing, resuming, restarting, quitting and the HUD text. Each test builds the scenes,
 * starts one with Host.Start, then steps frames. Pausing is read back through Time.timeScale,
 * which is 0 while paused and 1 while running, and through whether the active PauseMenu object can
 * be found.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The pause menu and the HUD in a level scene.
public class PauseTests : GameTest
{
    /// <summary>
    /// Index 0 is the start scene, so it gets only the two menu objects; any other index adds a
    /// player at the origin and then either a HUD with an empty skin or a bare PauseMenu component.
    /// </summary>
    static void Level(int index, bool hud)
    {
        new GameObject("PauseMenu");
        new GameObject("ControlsMenu");
        if (index == 0) return;
        Scenes.Player(Vector3.zero);
        if (hud) new GameObject("HUD").AddComponent<GUIScript>().guiSkin = new GUISkin();
        else new GameObject("Pause").AddComponent<PauseMenu>();
    }

    /// <summary>
    /// Holds the axis at 1 for one step and at 0 for the next, so each call is one press followed
    /// by one release.
    /// </summary>
    static void Press(string axis)
    {
        Host.Axis(axis, 1);
        Host.Step();
        Host.Axis(axis, 0);
        Host.Step();
    }

    [Fact]
    public void PauseResumeRestartAndQuit()
    {
        Scenes.Levels(3, i => Level(i, false));
        Host.Start(2);
        Host.Step();
        // GameObject.Find returns only active objects, so null here means the menu object exists
        // but is hidden at start.
        Assert.Null(GameObject.Find("PauseMenu"));

        Host.Key(KeyCode.Escape, true);
        Host.Step();
        Host.Key(KeyCode.Escape, false);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("PauseMenu"));
        Press("Cancel");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("PauseMenu"));

        var pause = Object.FindObjectOfType<PauseMenu>();
        Press("Start");
        pause.RestartButtonClick();
        Host.Step();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, GameControl.control.currentLevel.deaths);
        // A different PauseMenu instance shows that the level scene was reloaded.
        Assert.NotSame(pause, Object.FindObjectOfType<PauseMenu>());

        Object.FindObjectOfType<PauseMenu>().QuitButtonClick();
        Host.Step();
        // Quitting is expected to write the save file and return to StartScene.
        Assert.True(File.Exists(SavePath));
        Assert.Equal("StartScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StartOnlyPausesAndCancelLeavesTheControlsPanelBeforeResuming()
    {
        Scenes.Levels(2, i => Level(i, false));
        Host.Start(1);
        Host.Step();
        var pause = Object.FindObjectOfType<PauseMenu>();
        Press("Start");
        // A second Start press leaves the game paused instead of toggling it back.
        Press("Start");
        Assert.Equal(0f, Time.timeScale);
        float time = GameControl.control.currentLevel.time;
        Host.Step(5);
        Assert.Equal(time, GameControl.control.currentLevel.time);

        pause.ControlsButtonClick();
        // The first Cancel closes only the controls panel, and the game stays paused; the second
        // Cancel resumes.
        Press("Cancel");
        Assert.NotNull(GameObject.Find("PauseMenu"));
        Assert.Null(GameObject.Find("ControlsMenu"));
        Assert.Equal(0f, Time.timeScale);
        Press("Cancel");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void HudDrawsTheLevelStatsAndEscapeToggles()
    {
        Scenes.Levels(3, i => Level(i, true));
        Host.Start(1);
        GameControl.control.levelsStats["1"].passed = true;
        GameControl.control.levelsStats["1"].deathsBest = 2;
        GameControl.control.SetCurrentLevelStats();
        Host.Step();
        Assert.Contains("Level id : 1", Host.Drawn);
        Assert.Contains("Level name : Niveau 1", Host.Drawn);
        Assert.Contains("Level deaths : 0 (Best : 2 )", Host.Drawn);
        Assert.Null(GameObject.Find("PauseMenu"));

        Host.Key(KeyCode.Escape, true);
        Host.Step();
        Host.Key(KeyCode.Escape, false);
        Assert.Equal(0f, Time.timeScale);
        // Escape is pressed again while the game is paused, and time is expected to run again.
        Host.Key(KeyCode.Escape, true);
        Host.Step();
        Assert.Equal(1f, Time.timeScale);
    }
}
