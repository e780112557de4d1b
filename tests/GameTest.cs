using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine with its own data folder, and fails on a script exception.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "navi-tests-" + Guid.NewGuid());

    protected GameTest()
    {
        Host.Reset();
        Host.DataPath(dataPath);
        Host.Layer(8, "BasicInteraction");
    }

    protected string SavePath => Path.Combine(dataPath, "naviSave.dat");

    protected PlayerController player;

    /// <summary>Starts build scene 1: a level with the GameControl, the player and what build adds.</summary>
    protected void PlayerLevel(Action build = null)
    {
        Scenes.Levels(2, i =>
        {
            if (i == 0) return;
            player = Scenes.Player(Vector3.zero);
            build?.Invoke();
        });
        Host.Start(1);
        player = UnityEngine.Object.FindObjectOfType<PlayerController>();
    }

    protected static T Make<T>(string name, Vector3 at = default, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.transform.position = at;
        if (parent) go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    public void Dispose()
    {
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
        Assert.DoesNotContain(Host.Log, line => line != null && line.StartsWith("Exception"));
    }
}
