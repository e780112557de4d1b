/*
 * Checks the hazards frame by frame: stalactites that fall on a detected player and may respawn,
 * rain drops that splash on a puddle, blocks that stay raised until the character is near, and
 * rocks that fall, break and stop killing once grounded. The stalactite tests run inside a level
 * with a player. The others place loose objects and a plain Character object that is moved by
 * hand. Destroyed Unity objects are checked with Assert.False, since a destroyed object converts
 * to false.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Stalactites, rain, falling blocks and rocks.
public class HazardTests : GameTest
{
    /// <summary>
    /// Builds a stalactite hanging at the given point, with a trigger collider, a renderer for its
    /// warning colour, a 0.5 delay and red as the warning colour. A ground-level detector trigger
    /// directly below it lists it to fall.
    /// </summary>
    static StalactiteScript Stalactite(Vector3 at)
    {
        var go = new GameObject("Stalactite");
        go.transform.position = at;
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<MeshRenderer>();
        var stalactite = go.AddComponent<StalactiteScript>();
        (stalactite.timeBeforeFallingWhenPlayerDetected, stalactite.targetFallingColor) = (0.5f, Color.red);
        var detector = new GameObject("Detector");
        detector.transform.position = new Vector3(at.x, 0, at.z);
        detector.AddComponent<BoxCollider>().isTrigger = true;
        detector.AddComponent<StalactiteDetector>().stalactitesToTrigger = new[] { stalactite };
        return stalactite;
    }

    [Fact]
    public void AStalactiteFallsWhenThePlayerComesNearAndKills()
    {
        PlayerLevel(() => Stalactite(new Vector3(3, 4, 0)));
        var stalactite = Object.FindObjectOfType<StalactiteScript>();
        // After 20 idle frames the stalactite must still hang near height 4. The player then walks
        // forward for 70 frames into the detector under x 3 and stops.
        Host.Step(20);
        Assert.InRange(stalactite.transform.position.y, 3.4f, 4.6f);
        Host.Axis("Vertical", 1);
        Host.Step(70);
        Host.Axis("Vertical", 0);
        Host.Step(15);
        // Fifteen frames later the emission has reached the red target colour. 50 more frames let
        // it fall, killing the player and destroying the stalactite.
        Assert.True(stalactite.GetComponent<Renderer>().material.GetColor("_EmissionColor").r > 0.99f);
        Host.Step(50);
        Assert.True(player.IsDead());
        Assert.False(stalactite);
    }

    [Fact]
    public void AStalactiteThatMissesRespawnsHiddenAndCannotBeTriggeredUntilShown()
    {
        PlayerLevel(() =>
        {
            // Unlike the first test, this one always respawns, with a respawn time of 2.
            var stalactite = Stalactite(new Vector3(10, 4, 0));
            (stalactite.alwaysRespawnAfterFalling, stalactite.respawnTimerIfAvailable) = (true, 2);
        });
        var stalactite = Object.FindObjectOfType<StalactiteScript>();
        Host.Step();
        // The trigger is called directly, far from the player at x 10. The loop waits up to 80
        // frames for the renderer to switch off after the miss.
        stalactite.DetectorTrigger();
        for (int i = 0; i < 80 && stalactite.GetComponent<Renderer>().enabled; i++) Host.Step();
        Assert.False(stalactite.GetComponent<Renderer>().enabled);
        // Hidden, it glides back up through the player without killing.
        player.transform.position = new Vector3(10, 0, 0);
        Host.Step(5);
        Assert.False(player.IsDead());
        player.transform.position = Vector3.zero;
        // A second trigger while hidden must be ignored: 60 frames later the stalactite is back
        // above height 3, and 50 more frames show it again with the player still alive.
        stalactite.DetectorTrigger();
        Host.Step(60);
        Assert.True(stalactite.transform.position.y > 3);
        Host.Step(50);
        Assert.True(stalactite.GetComponent<Renderer>().enabled);
        Assert.False(player.IsDead());
    }

    [Fact]
    public void RainSplashesOnceWhereADropLands()
    {
        // The splash prefab is a light plus a child ripple that starts at zero scale with white
        // emission.
        var splash = new GameObject("Splash");
        splash.AddComponent<Light>();
        var ripple = Scenes.Child("Ripple", splash);
        ripple.transform.localScale = Vector3.zero;
        ripple.AddComponent<MeshRenderer>().material.SetColor("_EmissionColor", Color.white);
        ripple.AddComponent<AnimationGoutteDEau>();
        var puddle = new GameObject("Puddle");
        puddle.AddComponent<BoxCollider>().isTrigger = true;
        puddle.AddComponent<MeshRenderer>();
        puddle.AddComponent<PluieEffect>().effect = Host.Prefab(splash);
        // A drop tagged "Pluie" at height 3, falling at 10 units per second onto the puddle
        // trigger at the origin.
        var drop = new GameObject("Drop") { tag = "Pluie" };
        drop.transform.position = new Vector3(0, 3, 0);
        drop.AddComponent<BoxCollider>();
        drop.AddComponent<Rigidbody>().velocity = new Vector3(0, -10, 0);
        // After 20 frames the puddle's renderer is off and exactly one ripple exists, near height
        // 2, with emission faded below white; 100 frames later it is gone.
        Host.Step(20);
        Assert.False(puddle.GetComponent<Renderer>().enabled);
        var ripples = Object.FindObjectsOfType<AnimationGoutteDEau>();
        Assert.Single(ripples);
        Assert.Equal(2f, ripples[0].transform.position.y, 1);
        Assert.True(ripples[0].GetComponent<Renderer>().material.GetColor("_EmissionColor").r < 1);
        Host.Step(100);
        Assert.Empty(Object.FindObjectsOfType<AnimationGoutteDEau>());
    }

    [Fact]
    public void BlocksDropNearThePlayerAndRocksFallBreakAndStopKillingOnTheGround()
    {
        // The character starts at the origin, 5 units from the block. After one frame the block is
        // raised to height 100, and moving the character to x 4 brings it back down to 1 within 50
        // frames.
        var character = new GameObject("Character");
        var block = new GameObject("Block");
        block.transform.position = new Vector3(5, 1, 0);
        block.AddComponent<BlocFall>();
        // The ground, tagged "Ground" with a 100×1×100 collider, catches the stone falling from
        // height 5.
        var ground = new GameObject("Ground") { tag = "Ground" };
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        var rock = new GameObject("Rock");
        rock.transform.position = new Vector3(20, 5, 0);
        var shadow = Scenes.Child("Shadow", rock);
        var stone = Scenes.Child("Stone", rock);
        stone.AddComponent<BoxCollider>().isTrigger = true;
        stone.AddComponent<Rigidbody>().velocity = new Vector3(0, -10, 0);
        stone.AddComponent<KillPlayerContact>();
        stone.AddComponent<DesactivateKillOnGround>();
        var spawner = new GameObject("Spawner").AddComponent<CreateFallingRocks>();
        (spawner.cailloux, spawner.Joueur) = (Host.Prefab(new GameObject("Cailloux")), character);
        Host.Step();
        Assert.Equal(100f, block.transform.position.y);
        character.transform.position = new Vector3(4, 0, 0);
        Host.Step(50);
        Assert.Equal(1f, block.transform.position.y);
        // Once grounded, the stone has lost KillPlayerContact and its sibling shadow is destroyed.
        Assert.Null(stone.GetComponent<KillPlayerContact>());
        Assert.False(shadow);
        // Fire2 makes the spawner clone the Cailloux prefab at height 30.
        Host.Button("Fire2");
        Host.Step();
        Assert.Equal(30f, GameObject.Find("Cailloux(Clone)").transform.position.y, 2);

        // A FallingRock with a whole base and a broken version that holds one rigidbody fragment.
        var falling = new GameObject("Falling").AddComponent<FallingRock>();
        falling.caillouBase = Scenes.Child("Base", falling.gameObject);
        falling.caillouCasse = Scenes.Child("Broken", falling.gameObject);
        Scenes.Child("Fragment", falling.caillouCasse).AddComponent<Rigidbody>();
        Host.Step();
        // 20 frames after the destruction starts, the base is inactive and the fragment has shrunk
        // below 0.4; 90 more frames destroy the whole rock.
        falling.startDestructionAnimation();
        Host.Step(20);
        Assert.False(falling.caillouBase.activeSelf);
        Assert.True(falling.caillouCasse.transform.GetChild(0).localScale.x < 0.4f);
        Host.Step(90);
        Assert.False(falling);
    }
}
