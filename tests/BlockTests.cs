/*
 * Tests how blocks react to lamp light. Each test builds blocks with a collider and renderer,
 * switches beams on or off and steps the host a set number of frames. It then checks material
 * values, child activity, renderer state or the player's death. Shown is the material float the
 * tests expect to reach 1 once a block is lit. The two tests with a player build a two-level scene
 * whose level 0 is empty, and they start on level 1.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// Blocks the light reveals, hides, colours, breaks up or melts.
public class BlockTests : GameTest
{
    const string Shown = "Vector1_50FB30C2";

    /// <summary>
    /// T is added after the collider, the renderer and the optional Inside child, so it is attached
    /// to an object that already has them. Cube blocks are judged by whether that first child is
    /// active.
    /// </summary>
    static T Block<T>(string name, Vector3 at, bool child = false) where T : Component
    {
        var go = new GameObject(name);
        go.transform.position = at;
        go.AddComponent<BoxCollider>();
        go.AddComponent<MeshRenderer>();
        if (child) Scenes.Child("Inside", go);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Disables the first collider under the lamp rather than destroying anything, so the same lamp
    /// can be switched back on later.
    /// </summary>
    static void Lamp(GameObject lamp, bool on) => lamp.GetComponentInChildren<Collider>().enabled = on;

    [Fact]
    public void LitBlocksAppearVanishAndGlowWhileTheBeamTouchesThem()
    {
        var appearing = Block<AppearanceAnimation>("Appearing", new Vector3(0, 0, 0));
        appearing.isVisibleWhenNighted = false;
        var directional = Block<AppearanceAnimationDirectionnal>("Directional", new Vector3(2, 0, 0));
        var cubeAppearing = Block<CubeAppearing>("CubeAppearing", new Vector3(4, 0, 0), true);
        var cubeDisappearing = Block<CubeDisappearing>("CubeDisappearing", new Vector3(6, 0, 0), true);
        var glowing = Block<BlocEmissionControl>("Glowing", new Vector3(8, 0, 0));
        // The beam's parent is the lamp object that Lamp toggles. It is switched off at once so
        // the first two steps show the unlit state.
        var lamp = global::Lamp.Beam(new Vector3(4, 0, 0), Color.yellow, 1, 10).transform.parent.gameObject;
        Lamp(lamp, false);
        Host.Step(2);
        Assert.False(cubeAppearing.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(cubeDisappearing.transform.GetChild(0).gameObject.activeSelf);

        Lamp(lamp, true);
        Host.Step(60);
        Assert.Equal(1f, appearing.GetComponent<Renderer>().material.GetFloat(Shown));
        Assert.Equal(1f, directional.GetComponent<Renderer>().material.GetFloat(Shown));
        Assert.True(cubeAppearing.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(cubeDisappearing.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(Color.yellow, glowing.GetComponent<Renderer>().material.GetColor("_EmissionColor"));

        Lamp(lamp, false);
        Host.Step(25);
        // Only the block with isVisibleWhenNighted false fades back, and its 0.5 is compared to
        // one decimal place. The directional block and the glow keep their lit values.
        Assert.Equal(0.5f, appearing.GetComponent<Renderer>().material.GetFloat(Shown), 1);
        Assert.Equal(1f, directional.GetComponent<Renderer>().material.GetFloat(Shown));
        Assert.False(cubeAppearing.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(cubeDisappearing.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(Color.yellow, glowing.GetComponent<Renderer>().material.GetColor("_EmissionColor"));
    }

    [Fact]
    public void ABeamBelowTheThresholdOrOfAnUnlovedColourDoesNothing()
    {
        var weak = Block<AppearanceAnimation>("Weak", Vector3.zero);
        // Threshold 2 sits above this beam, so the block must stay at 0 after 30 steps.
        weak.lightThreshold = 2;
        var unloved = Block<BlocEmissionControl>("Unloved", new Vector3(2, 0, 0));
        // With yellowLover false, a yellow beam leaves the emission at Color.clear.
        unloved.yellowLover = false;
        global::Lamp.Beam(new Vector3(1, 0, 0), Color.yellow, 1, 5);
        Host.Step(30);
        Assert.Equal(0f, weak.GetComponent<Renderer>().material.GetFloat(Shown));
        Assert.Equal(Color.clear, unloved.GetComponent<Renderer>().material.GetColor("_EmissionColor"));
    }

    [Fact]
    public void ABridgeBlockGoingDarkKillsOnlyAPlayerStandingOverIt()
    {
        // Only level 1 is built. The player at (0, 1, 0) stands over the block at x = 0, not over
        // the one at x = 10.
        Scenes.Levels(2, i =>
        {
            if (i == 0) return;
            Scenes.Player(new Vector3(0, 1, 0));
            var bridge = new GameObject("Bridge");
            bridge.AddComponent<NavMeshObstacle>();
            bridge.AddComponent<PontInvisibleController>();
            foreach (var x in new[] { 0, 10 })
            {
                var block = Block<PontInvisibleBlock>("Block" + x, new Vector3(x, 0, 0));
                block.transform.SetParent(bridge.transform);
                block.isVisibleWhenNighted = false;
                // Each block gets its own cyan lamp below it, named Lamp0 or Lamp10 so that one
                // can be switched off at a time.
                global::Lamp.Beam(new Vector3(x, -1, 0), Color.cyan).transform.parent.name = "Lamp" + x;
            }
        });
        Host.Start(1);
        var obstacle = Object.FindObjectOfType<PontInvisibleController>().GetComponent<NavMeshObstacle>();
        var player = Object.FindObjectOfType<PlayerController>();
        Host.Step(5);
        Assert.False(obstacle.enabled);

        Lamp(GameObject.Find("Lamp10"), false);
        // The other block is still lit, so the path stays open on every step.
        bool blocked = false;
        for (int i = 0; i < 5; i++)
        {
            Host.Step();
            // OR-ing on every step catches even a one-frame re-enable, which a single check after
            // the loop would miss.
            blocked |= obstacle.enabled;
        }
        Assert.False(blocked);
        Assert.False(player.IsDead());

        Lamp(GameObject.Find("Lamp0"), false);
        Host.Step(5);
        Assert.True(player.IsDead());
    }

    [Fact]
    public void ALitBlockBreaksUpIntoCubesThatFlyAwayAndVanish()
    {
        var piece = new GameObject("Piece");
        piece.AddComponent<MeshRenderer>();
        piece.AddComponent<Rigidbody>();
        piece.AddComponent<CubeMoving>();
        var block = Block<AnimationDestructuration>("Wall", Vector3.zero);
        // With subDivision 2, the asserted 8 cubes are 2 along each of three axes.
        block.transform.localScale = new Vector3(2, 2, 2);
        (block.subDivision, block.cube, block.preExplosionTime, block.lifeTime) = (2, Host.Prefab(piece), 0.5f, 1);
        global::Lamp.Beam(Vector3.zero, Color.magenta);
        Host.Step(5);
        var cubes = Object.FindObjectsOfType<CubeMoving>();
        Assert.Equal(8, cubes.Length);
        Assert.False(block.GetComponent<Renderer>().enabled);
        Assert.Equal((1f / 3) * Color.cyan + (1f / 3) * Color.magenta + (1f / 3) * Color.yellow,
            cubes[0].GetComponent<Renderer>().material.GetColor("_EmissionColor"));
        Host.Step(30);
        // Assert.False(block) relies on Unity's bool conversion, which turns false once the object
        // has been destroyed.
        Assert.False(block);
        Assert.True(cubes.All(c => c.GetComponent<Rigidbody>().velocity != Vector3.zero));
        Host.Step(60);
        Assert.Empty(Object.FindObjectsOfType<CubeMoving>());
    }

    [Fact]
    public void ThePlayersBeamMeltsACubeUntilItIsSweptOff()
    {
        Scenes.Levels(2, i =>
        {
            if (i == 0) return;
            Scenes.Player(Vector3.zero);
            var ice = Block<CubeMelting>("Ice", new Vector3(2, 0, 0));
            ice.lifeTime = 4;
        });
        Host.Start(1);
        GameControl.control.joystick = true;
        var ice = Object.FindObjectOfType<CubeMelting>();
        Host.Axis("LightCone Joystick Vertical", -1);
        Host.Step(50);
        float alpha = ice.GetComponent<Renderer>().material.color.a;
        // Alpha and x scale are expected in the same 0.7–0.8 band, so melting fades and shrinks
        // the cube together.
        Assert.InRange(alpha, 0.7f, 0.8f);
        Assert.InRange(ice.transform.localScale.x, 0.7f, 0.8f);

        // The beam stays on, turned away from the cube.
        Host.Axis("LightCone Joystick Vertical", 0);
        Host.Axis("LightCone Joystick Horizontal", -1);
        // Two steps let the cone turn away before the reference alpha is read. The next 50 steps
        // must leave that alpha unchanged.
        Host.Step(2);
        alpha = ice.GetComponent<Renderer>().material.color.a;
        Host.Step(50);
        Assert.Equal(alpha, ice.GetComponent<Renderer>().material.color.a);
    }
}
