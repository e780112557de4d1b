/*
 * Tests the end of a level. Walking into the End trigger saves the level's stats, shows them on
 * the end-of-level scene, and then loads the next level, or scene 0 after the last level.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The end of a level and the end-of-level scene.
public class EndLevelTests : GameTest
{
    /// <summary>
    /// Scene 0 is StartScene and scene 1 is EndLevelScene, and levels follow from 2. Each level
    /// places the player at the origin with the End trigger 2.5 units ahead.
    /// </summary>
    static void Register(int levels)
    {
        Host.Scene("StartScene", () => new GameObject("GameControl").AddComponent<GameControl>());
        Host.Scene("EndLevelScene", StartScene.BuildEndLevel);
        for (int i = 2; i < 2 + levels; i++)
            Host.Scene("Level " + i, () =>
            {
                new GameObject("GameControl").AddComponent<GameControl>();
                Scenes.Player(Vector3.zero);
                var end = new GameObject("End");
                end.transform.position = new Vector3(2.5f, 0, 0);
                end.AddComponent<BoxCollider>();
                end.AddComponent<EndLevel>();
            });
    }

    static void WalkToTheEnd()
    {
        Host.Axis("Vertical", 1);
        // Walking stops once build index 1 is active, or after 200 steps, and then the axis is
        // released.
        for (int i = 0; i < 200 && SceneManager.GetActiveScene().buildIndex != 1; i++) Host.Step();
        Host.Axis("Vertical", 0);
    }

    static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;

    [Fact]
    public void TouchingTheEndSavesTheLevelAndShowsItsStatsBeforeTheNextLevel()
    {
        Register(2);
        Host.Start(2);
        GameControl.control.currentLevel.deaths = 1;
        GameControl.control.currentLevel.time = 130;
        WalkToTheEnd();
        Assert.Equal("EndLevelScene", SceneManager.GetActiveScene().name);
        LevelData level = GameControl.control.levelsStats["2"];
        Assert.True(level.passed);
        Assert.Equal(1, level.deathsBest);
        // The level starts with a recorded time of 130, and the walk itself adds between 0.5 and 1
        // to that before the level is saved.
        Assert.InRange(level.timeBest, 130.5f, 131f);
        Assert.Contains("\"passed\":true", File.ReadAllText(SavePath));

        Host.Step();
        Assert.Equal("0 ♦ 3", Shown("LevelID"));
        // 130 seconds is shown as 2 min 10 s, from 2 × 60 + 10.
        Assert.Equal("- 2 min 10 s -", Shown("ScoreTime"));
        Assert.Equal("1 morts", Shown("ScoreDeaths"));
        // The end scene holds for at least 190 steps and has moved on to Level 3 by step 205.
        Host.Step(190);
        Assert.Equal("EndLevelScene", SceneManager.GetActiveScene().name);
        Host.Step(15);
        Assert.Equal("Level 3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheLastLevelLeadsBackToSceneZero()
    {
        Register(1);
        Host.Start(2);
        WalkToTheEnd();
        Host.Step(210);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }
}
