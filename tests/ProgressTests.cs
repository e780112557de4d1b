/*
 * Checks that level stats and the hd setting survive a save and a fresh start, that PersistLevel
 * keeps the best values, that an unusable save is ignored, and the world and level lookups on
 * GameControl. The round trip uses Host.Reset and Host.DataPath to begin a new game that reads the
 * same data folder where SavePath lies.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Progress and settings.
public class ProgressTests : GameTest
{
    [Fact]
    public void SavedStatsComeBackInANewGame()
    {
        Scenes.Levels(3);
        Host.Start(1);
        // The test expects 50 steps in level 1 to count as a level time of 1, which reads back as
        // the best time.
        Host.Step(50);
        GameControl control = GameControl.control;
        Assert.Equal(3, control.levelsStats.Count);
        Assert.Equal(1, control.currentLevel.id);
        control.currentLevel.deaths = 2;
        control.currentLevel.passed = true;
        control.hd = false;
        // PersistLevel runs before Save, so this level's stats are in the written data.
        control.PersistLevel();
        control.Save();

        // Host.Reset drops the running game, and DataPath points the new game at the same folder
        // so the save is found.
        Host.Reset();
        Host.DataPath(dataPath);
        Scenes.Levels(3);
        Host.Start(0);
        LevelData level = GameControl.control.levelsStats["1"];
        Assert.True(level.passed);
        Assert.Equal(2, level.deathsBest);
        Assert.Equal(1f, level.timeBest, 2);
        Assert.False(GameControl.control.hd);
    }

    [Fact]
    public void PersistLevelKeepsTheBestTimeAndDeaths()
    {
        Scenes.Levels(2);
        Host.Start(0);
        GameControl control = GameControl.control;
        control.currentLevel.passed = true;
        control.currentLevel.deaths = 4;
        control.currentLevel.time = 30;
        control.PersistLevel();
        control.currentLevel.deaths = 6;
        control.currentLevel.time = 20;
        control.PersistLevel();
        LevelData stats = control.levelsStats["0"];
        // Best deaths keep the lower 4 from the first call and best time keeps the lower 20 from
        // the second, while deaths and time hold the last values, 6 and 20.
        Assert.Equal((4, 20f), (stats.deathsBest, stats.timeBest));
        Assert.Equal((6, 20f), (stats.deaths, stats.time));
    }

    [Theory]
    [InlineData("{\"version\":\"0.1\",\"hd\":false,\"levelKeys\":[],\"levelValues\":[]}")]
    [InlineData("not a save")]
    public void ASaveOfAnotherVersionOrNotJsonIsIgnored(string save)
    {
        Directory.CreateDirectory(dataPath);
        File.WriteAllText(SavePath, save);
        Scenes.Levels(2);
        Host.Start(0);
        Assert.True(GameControl.control.hd);
        Assert.Equal(2, GameControl.control.levelsStats.Count);
    }

    [Fact]
    public void WorldAndLevelLookups()
    {
        Scenes.Levels(6);
        Host.Start(0);
        GameControl control = GameControl.control;
        control.tutoLevels = new System.Collections.Generic.List<int> { 0, 1 };
        control.world1Levels = new System.Collections.Generic.List<int> { 2, 3, 1 };
        control.CYAN = Color.cyan;
        // world1Levels is {2, 3, 1}, so index 1 of world 1 is level 3; index 3 is out of range and
        // world 7 does not exist, and both give null.
        Assert.Equal(3, control.getLevel(1, 1).id);
        Assert.Null(control.getLevel(1, 3));
        Assert.Null(control.getLevel(7, 0));
        // Level 1 is in both lists, and getWorldOfLevel gives 0. Level 5 is in neither list, so it
        // gives -1, and an unknown world gives an empty list.
        Assert.Equal(0, control.getWorldOfLevel(1));
        Assert.Equal(1, control.getIdOfLevelInWorld(3));
        Assert.Equal(-1, control.getWorldOfLevel(5));
        Assert.Empty(control.getLevelsForWorld(9));
        Assert.Equal(Color.cyan, control.getColorForWorld(1));
    }
}
