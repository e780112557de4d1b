/*
 * Runs the boss fight through the test host. Arena builds a two-level scene whose level 1 holds
 * the player, a boss with a wave generator and attack prefabs, four interruptors and an optional
 * shelter; it then starts on that level and steps once. Tests press interruptors through Switch
 * and step a set number of frames. They then check the phase, clones counted by name, the ground
 * material's float and the player's death. The last test builds wave props on its own, without
 * Arena.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The boss fight.
public class BossTests : GameTest
{
    BossBehavior boss;

    /// <summary>
    /// shelter adds a Shelter trigger at (30, 0, 0), where the player stands. With rock it is a
    /// sphere of radius 2 carrying the rock protection component; otherwise it is a 4-unit box
    /// carrying the decor one.
    /// </summary>
    void Arena(bool shelter = false, bool rock = false)
    {
        Scenes.Levels(2, i =>
        {
            if (i == 0) return;
            player = Scenes.Player(new Vector3(30, 0, 0));
            var go = new GameObject("Boss") { tag = "Boss" };
            var waves = go.AddComponent<BossWaveGenerator>();
            (waves.waveSpeed, waves.waveThickness, waves.playerProtectionCooldown) = (40, 2, 1);
            waves.ground = new GameObject("Ground");
            waves.ground.AddComponent<MeshRenderer>();
            waves.warningGround = new GameObject("Warning");
            boss = go.AddComponent<BossBehavior>();
            boss.joueur = player.gameObject;
            boss.cailloux = Host.Prefab(new GameObject("Cailloux"));
            boss.attack = Host.Prefab(new GameObject("Laser"));
            boss.prepareLaserPrefab = Host.Prefab(new GameObject("Warning beam"));
            (boss.period2, boss.periodPrepareLaser3, boss.period3) = (1, 1, 3);
            for (int n = 0; n < 4; n++)
            {
                var switcher = new GameObject("Interruptor" + n).AddComponent<BossInterruptor>();
                (switcher.spot, switcher.waysToSpot) = (new GameObject("Spot" + n), new GameObject("Way" + n));
            }
            if (shelter)
            {
                var cover = Scenes.Child("Shelter", new GameObject("Rock"), new Vector3(30, 0, 0));
                if (rock)
                {
                    cover.AddComponent<SphereCollider>().radius = 2;
                    cover.AddComponent<RockProtectPlayerFromWave>();
                }
                else cover.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
                cover.GetComponent<Collider>().isTrigger = true;
                if (!rock) cover.AddComponent<DecorProtectPlayerFromWave>();
            }
        });
        Host.Start(1);
        // Both fields are read back from the running scene after Start.
        player = Object.FindObjectOfType<PlayerController>();
        boss = Object.FindObjectOfType<BossBehavior>();
        Host.Step();
    }

    /// <summary>
    /// Presses an interruptor by calling its interaction handler directly, without moving the
    /// player.
    /// </summary>
    static void Switch(int n) => GameObject.Find("Interruptor" + n).GetComponent<BossInterruptor>().PlayerIsInteracting();
    /// <summary>
    /// Counts by exact name, so only Instantiate clones, which get the "(Clone)" suffix, are
    /// counted.
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    [Fact]
    public void InterruptorsRaiseThePhaseRocksFallAndAWaveKillsTheUnshelteredPlayer()
    {
        Arena();
        Host.Step(20);
        Assert.Equal(0, Count("Cailloux(Clone)"));

        Switch(0);
        // The second press on interruptor 0 must not raise the phase again. It stays at 1, and
        // Spot0 and Way0 are no longer found.
        Switch(0);
        Host.Step(20);
        Assert.Equal(1, boss.phase);
        Assert.Null(GameObject.Find("Spot0"));
        Assert.False(GameObject.Find("Way0"));
        Assert.InRange(Count("Cailloux(Clone)"), 3, 5);
        Assert.All(Object.FindObjectsOfType<Transform>().Where(t => t.name == "Cailloux(Clone)"), t => Assert.Equal(50f, t.position.y));

        Switch(1);
        // The player stands unsheltered at x = 30. Within 80 steps after phase 2 starts, a wave
        // must have killed them and moved the ground material's float above 0.
        Host.Step(80);
        Assert.Equal(2, boss.phase);
        Assert.True(player.IsDead());
        Assert.True(GameObject.Find("Ground").GetComponent<Renderer>().material.GetFloat("Vector1_AB8FDCC3") > 0);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AShelteredPlayerSurvivesTheWave(bool rock)
    {
        // Runs with both shelter shapes. 100 steps after phase 2 the player must still be alive.
        Arena(true, rock);
        Switch(0);
        Switch(1);
        Host.Step(100);
        Assert.False(player.IsDead());
        Assert.True(GameObject.Find("Ground").GetComponent<Renderer>().material.GetFloat("Vector1_AB8FDCC3") > 0.25f);
    }

    [Fact]
    public void APlayerKilledInsideTheShelterStaysShelteredFromTheWaves()
    {
        Arena(true);
        // timeDeadStay 100 keeps the player dead for the rest of the test. The waves that follow
        // must add no second death to the level's count of 1.
        player.timeDeadStay = 100;
        Host.Step();
        player.YouAreDead("Cailloux");
        Switch(0);
        Switch(1);
        Host.Step(100);
        Assert.Equal(1, GameControl.control.currentLevel.deaths);
    }

    [Fact]
    public void TheLaserPhaseWarnsFiresAndRestsAndPhaseFourEndsTheFight()
    {
        Arena();
        // The player moves to (0, 0, 80) and the phase is forced to 2, so Switch(2) starts the
        // laser phase. The warning beam's yaw is compared rounded to whole degrees.
        player.transform.position = new Vector3(0, 0, 80);
        boss.phase = 2;
        Switch(2);
        Host.Step(10);
        var warning = GameObject.Find("Warning beam(Clone)");
        Assert.NotNull(warning);
        Assert.Equal(180f, warning.transform.rotation.eulerAngles.y, 0);
        // With the laser periods set in Arena, the warning gives way to the laser within 50 steps,
        // and the laser is gone 110 steps later.
        Host.Step(50);
        Assert.Null(GameObject.Find("Warning beam(Clone)"));
        Assert.NotNull(GameObject.Find("Laser(Clone)"));
        Host.Step(110);
        Assert.Null(GameObject.Find("Laser(Clone)"));

        Switch(3);
        Host.Step();
        Assert.Equal("StartScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WaveDecorRipplesDissolvesAndClearsObstacles()
    {
        // Built without Arena, so each prop here works with no boss in the scene.
        var ground = new GameObject("Ground") { tag = "Ground" };
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        var rock = new GameObject("Rock") { tag = "Obstacle" };
        rock.transform.position = new Vector3(0, 3, 0);
        rock.AddComponent<SphereCollider>().isTrigger = true;
        // The rock starts 3 units above a 100×100 ground tagged Ground and falls at 10 units per
        // second. Its contact must play one sound and raise the rock material's float.
        rock.AddComponent<Rigidbody>().velocity = new Vector3(0, -10, 0);
        rock.AddComponent<AudioSource>();
        rock.AddComponent<MeshRenderer>();
        rock.AddComponent<RockWaveOnGroundContact>();
        var cube = new GameObject("Cube");
        cube.transform.position = new Vector3(0, 1, 0);
        cube.AddComponent<BoxCollider>().isTrigger = true;
        cube.AddComponent<MeshRenderer>();
        var dissolve = cube.AddComponent<cubeOndeDestruction>();
        var destroyer = new GameObject("Destroyer");
        destroyer.transform.position = new Vector3(10, 3, 0);
        destroyer.AddComponent<BoxCollider>().isTrigger = true;
        destroyer.AddComponent<RocksDestroyer>();
        // The pebble is tagged Obstacle and sits inside the RocksDestroyer trigger, so it must be
        // destroyed.
        var pebble = new GameObject("Pebble") { tag = "Obstacle" };
        pebble.transform.position = new Vector3(10, 3, 0);
        pebble.AddComponent<Rigidbody>();
        pebble.AddComponent<BoxCollider>();

        var onde = new GameObject("Onde");
        onde.AddComponent<MeshRenderer>();
        var shell = onde.AddComponent<boss_Onde_Script>();
        (shell.ExtSphere, shell.IntSphere, shell.animateOnde) = (onde.AddComponent<SphereCollider>(), onde.AddComponent<SphereCollider>(), true);
        var emitter = new GameObject("Emitter");
        var sphere = new GameObject("Light sphere");
        sphere.AddComponent<Rigidbody>();
        var ring = Scenes.Child("Ring", emitter).AddComponent<BossOnde>();
        (ring.lightSphere, ring.numberSphere) = (Host.Prefab(sphere), 4);
        ring.directionHelper1 = Scenes.Child("Helper1", emitter, new Vector3(2, 0, 0)).transform;
        ring.directionHelper2 = Scenes.Child("Helper2", emitter, new Vector3(0, 0, 2)).transform;

        var lightWave = new GameObject("LightWave");
        lightWave.transform.position = new Vector3(-20, 0, 0);
        var waveGenerator = lightWave.AddComponent<WaveGenerator>();
        (waveGenerator.waveSpeed, waveGenerator.waveThickness, waveGenerator.waveColor) = (25, 2, WaveGenerator.WaveColor.MAGENTA);
        var block = new GameObject("Block");
        block.transform.position = new Vector3(-25, 0, 0);
        block.AddComponent<MeshRenderer>();
        block.AddComponent<BlocEmissionControl>();

        Host.Step();
        Host.Key(KeyCode.E, true);
        Host.Step(29);
        Assert.Equal(Color.magenta, block.GetComponent<Renderer>().material.GetColor("_EmissionColor"));
        Assert.Single(rock.GetComponent<AudioSource>().played);
        Assert.True(rock.GetComponent<Renderer>().material.GetFloat("Vector1_AB8FDCC3") > 0.05f);
        Assert.True(dissolve.animationLaunched);
        Assert.True(cube.GetComponent<Renderer>().material.GetFloat("Vector1_9739FF31") > 0);
        Assert.False(pebble);
        Assert.InRange(shell.ExtSphere.radius, 0.4f, 0.6f);
        Assert.Equal(shell.ExtSphere.radius - 0.01f, shell.IntSphere.radius, 4);
        var velocities = Object.FindObjectsOfType<Rigidbody>().Where(b => b.name == "Light sphere(Clone)").Select(b => b.velocity).ToList();
        Assert.Equal(4, velocities.Count);
        Assert.All(velocities, v => Assert.Equal(2f, v.magnitude, 3));
    }
}
