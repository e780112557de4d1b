/*
 * Checks the player's movement, wind, a planned walk, death and return to a checkpoint, the light
 * cone and its colours, plus the body animation, the aura glow and the corpses. Level calls
 * PlayerLevel with an optional build and then steps once, so every object has run a frame before
 * anything is asserted. Place puts a named object at a position with a box collider, a trigger by
 * default, and the requested component. Input goes in through Host axes, keys and the mouse.
 * Results are read from the Rigidbody, from components and from the clips each AudioSource
 * recorded in played.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The player's movement, death and rebirth, light cone and colours.
public class PlayerTests : GameTest
{
    /// <summary>
    /// Read from the player field on every access, so it follows whichever player the current level
    /// created.
    /// </summary>
    Rigidbody Body => player.GetComponent<Rigidbody>();

    void Level(System.Action build = null)
    {
        PlayerLevel(build);
        Host.Step();
    }

    /// <summary>
    /// trigger defaults to true, so placed zones sense the player without blocking it; the added
    /// component is returned so callers can set its fields.
    /// </summary>
    static T Place<T>(string name, Vector3 at, bool trigger = true) where T : Component
    {
        var go = new GameObject(name);
        go.transform.position = at;
        go.AddComponent<BoxCollider>().isTrigger = trigger;
        return go.AddComponent<T>();
    }

    [Fact]
    public void AxesDriveTheBodyWithinTheSpeedClamp()
    {
        Level();
        Host.Axis("Vertical", 1);
        Host.Axis("Horizontal", 0.5f);
        Host.Step(10);
        // The expected velocity (2, 0, -1) shows Vertical input mapped onto +x and Horizontal onto
        // -z.
        Assert.Equal(new Vector3(2, 0, -1), Body.velocity);
        Assert.InRange(player.transform.position.x, 0.35f, 0.45f);
    }

    [Fact]
    public void WindAddsItsOffsetOnlyWithinTheClamp()
    {
        Level(() =>
        {
            Place<WindScript>("Wind", Vector3.zero).windForce = 20;
            // A second zone, away from the player, leaves the first one's wind alone.
            Place<WindScript>("Calm", new Vector3(0, 0, 50)).windForce = 5;
        });
        var zone = GameObject.Find("Wind").GetComponent<WindScript>();
        // The zone is resized after the build so the player at the origin is inside it, and it is
        // turned to face +x, the direction the Vertical axis moves.
        zone.GetComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        zone.transform.rotation = Quaternion.LookRotation(Vector3.right);
        Host.Step(60);
        // Wind force 20 is expected to settle the vertical speed offset at 2 after 60 steps.
        Assert.Equal(2f, player.speedOffset.Vertical, 2);
        Host.Axis("Vertical", 1);
        Host.Step();
        // With full Vertical input plus that offset, velocity x is still 2, not the input's 2 plus
        // the offset.
        Assert.Equal(2f, Body.velocity.x, 3);
        // Raising the zone 50 units takes the player out of it, and the offset and velocity are
        // expected to return to zero.
        zone.transform.position = new Vector3(0, 50, 0);
        Host.Axis("Vertical", 0);
        Host.Step(60);
        Assert.Equal(0f, player.speedOffset.Vertical);
        Assert.Equal(Vector3.zero, Body.velocity);
    }

    [Fact]
    public void PlannedWalkVisitsItsPointsInOrder()
    {
        // This scene has no player: a Walker with a NavMeshAgent at speed 5 and three points at
        // (2,0,0), (2,0,2) and (0,0,2).
        Scenes.Levels(2, i =>
        {
            if (i == 0) return;
            var walker = new GameObject("Walker");
            walker.AddComponent<Rigidbody>();
            walker.AddComponent<UnityEngine.AI.NavMeshAgent>().speed = 5;
            var plan = walker.AddComponent<PlayerController_Plannified>();
            foreach (var at in new[] { new Vector3(2, 0, 0), new Vector3(2, 0, 2), new Vector3(0, 0, 2) })
            {
                plan.listPosToGo.Add(new GameObject("Point").transform);
                // The position is set on the last entry in the list, which is the transform just
                // added.
                plan.listPosToGo[plan.listPosToGo.Count - 1].position = at;
            }
        });
        Host.Start(1);
        var walkerBody = GameObject.Find("Walker").transform;
        // Each point is checked for an exact arrival: the first after 22 steps, the second after
        // 48 in total, and the last after 148.
        Host.Step(22);
        Assert.Equal(new Vector3(2, 0, 0), walkerBody.position);
        Host.Step(26);
        Assert.Equal(new Vector3(2, 0, 2), walkerBody.position);
        Host.Step(100);
        Assert.Equal(new Vector3(0, 0, 2), walkerBody.position);
    }

    [Fact]
    public void AKilledPlayerFreezesGlidesBackToItsCheckpointAndRevives()
    {
        Level(() =>
        {
            // The checkpoint at x 2 lies before the spikes at x 5, so walking along +x reaches it
            // first.
            var checkpoint = Place<CheckpointScript>("Checkpoint", new Vector3(2, 0, 0));
            checkpoint.available = true;
            checkpoint.checkpointMat = new Material((Shader)null) { color = Color.blue };
            checkpoint.gameObject.AddComponent<MeshRenderer>();
            checkpoint.gameObject.AddComponent<CheckPointAnimator>();
            Place<KillPlayerContact>("Spikes", new Vector3(5, 0, 0));
        });
        var checkpoint = Object.FindObjectOfType<CheckpointScript>();
        var sound = player.GetComponents<AudioSource>()[0];
        Host.Axis("Vertical", 1);
        // 120 steps of full Vertical input carry the player through the checkpoint and into the
        // spikes.
        Host.Step(120);
        Host.Axis("Vertical", 0);
        Assert.Equal(new Vector3(2, 0, 0), player.GetComponent<CheckpointManager>().currentCheckpoint);
        Assert.True(checkpoint.used);
        Assert.True(player.IsDead());
        // A dead player has zero velocity, one counted death, the animator's dead flag set and
        // every collider in the group disabled.
        Assert.Equal(Vector3.zero, Body.velocity);
        Assert.Equal(1, GameControl.control.currentLevel.deaths);
        Assert.True(player.GetComponent<Animator>().GetBool("dead"));
        Assert.All(player.GetComponentsInChildren<Collider>(), c => Assert.False(c.enabled));

        // 150 steps later the player is alive again at the checkpoint's x of 2, its main collider
        // is back on, and mort1 has played once.
        Host.Step(150);
        Assert.False(player.IsDead());
        Assert.Equal(2f, player.transform.position.x, 2);
        Assert.True(player.GetComponent<Collider>().enabled);
        Assert.Single(sound.played, c => c.name == "mort1");
    }

    [Fact]
    public void DeathSoundPlaysOncePerDeath()
    {
        Level(() =>
        {
            var checkpoint = Place<CheckpointScript>("Checkpoint", Vector3.zero);
            checkpoint.available = true;
            checkpoint.gameObject.AddComponent<MeshRenderer>();
            checkpoint.gameObject.AddComponent<CheckPointAnimator>();
        });
        var sound = player.GetComponents<AudioSource>()[0];
        for (int death = 1; death <= 2; death++)
        {
            // Death is triggered by sending YouAreDead through ExecuteEvents to the
            // IPlayerMessageTarget components on the player object, with no event data.
            UnityEngine.EventSystems.ExecuteEvents.Execute<IPlayerMessageTarget>(player.gameObject, null, (x, y) => x.YouAreDead("test"));
            Host.Step(150);
            Assert.False(player.IsDead());
            // The number of mort1 plays must equal the number of deaths so far: 1, then 2.
            Assert.Equal(death, sound.played.Count(c => c.name == "mort1"));
        }
    }

    [Fact]
    public void MouseButtonSwitchesAndAimsTheBeamThatLightsWhatItTouches()
    {
        Level(() =>
        {
            // A camera 10 units above x 3 that looks straight down puts the screen centre over the
            // lamp at (3, 0.5, 0), so a centred mouse aims the cone along +x.
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(3, 10, 0);
            camera.transform.rotation = Quaternion.Euler(90, 0, 0);
            var ground = new GameObject("Ground").AddComponent<BoxCollider>();
            ground.size = new Vector3(20, 0.1f, 20);
            ground.transform.position = new Vector3(0, -0.5f, 0);
            var target = Place<AnimationCheckpoint>("Lamp", new Vector3(3, 0.5f, 0));
            target.whiteLover = true;
            // The bulb starts black, and the beam touching the lamp is expected to turn it white.
            Scenes.Child("Bulb", target.gameObject).AddComponent<Light>().color = Color.black;
        });
        var cone = player.GetComponentInChildren<PlayerLightControl>();
        var bulb = GameObject.Find("Bulb").GetComponent<Light>();
        Host.Mouse(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        Host.Key(KeyCode.Mouse0, true);
        // Holding Mouse0 for five steps turns the cone on, sets the animator's light flag and
        // points the cone mostly along +x.
        Host.Step(5);
        Assert.True(cone.GetComponent<Light>().enabled);
        Assert.True(player.GetComponent<Animator>().GetBool("light"));
        Assert.True(cone.transform.forward.x > 0.8f);
        Assert.Equal(Color.white, bulb.color);

        Host.Key(KeyCode.Mouse0, false);
        Host.Step();
        // Releasing the button turns off both the light and the beam's collider.
        Assert.False(cone.GetComponent<Light>().enabled);
        Assert.False(cone.GetComponentInChildren<Collider>().enabled);
    }

    [Fact]
    public void StickSwitchesTheBeamOnAndOffInJoystickMode()
    {
        Level();
        GameControl.control.joystick = true;
        var cone = player.GetComponentInChildren<PlayerLightControl>();
        // In joystick mode, pushing the light stick's vertical axis to -1 is expected to turn the
        // cone on, pointing toward +x; centring the stick turns it off.
        Host.Axis("LightCone Joystick Vertical", -1);
        Host.Step();
        Assert.True(cone.GetComponent<Light>().enabled);
        Assert.True(cone.transform.forward.x > 0);
        Host.Axis("LightCone Joystick Vertical", 0);
        Host.Step();
        Assert.False(cone.GetComponent<Light>().enabled);
    }

    [Fact]
    public void ColourButtonsAndScrollPickAmongUnlockedColoursAndTheGiverUnlocksOne()
    {
        Level(() =>
        {
            new GameObject("PauseMenu");
            new GameObject("HUD").AddComponent<GUIScript>().guiSkin = new GUISkin();
            var holder = new GameObject("Holder");
            holder.AddComponent<AnimationSinusoid>();
            var crystal = Scenes.Child("Crystal", holder, new Vector3(2, 0, 0));
            crystal.AddComponent<BoxCollider>();
            crystal.AddComponent<MeshRenderer>();
            crystal.AddComponent<Light>();
            var giver = crystal.AddComponent<AnimationColorGiver>();
            giver.part1 = Scenes.Child("Particles", crystal).AddComponent<ParticleSystem>();
            giver.pS = new GameObject("Sphere").AddComponent<PositionnementSphere>();
            giver.pS.enabled = false;
            player.GetComponent<PlayerLightColorControl>().magentaCapable = true;
        });
        var colors = player.GetComponent<PlayerLightColorControl>();
        Light cone = player.GetComponentInChildren<PlayerLightControl>().GetComponent<Light>();
        // Before anything is unlocked, the list holds two colours, white and magenta, as the later
        // three-colour list shows.
        Assert.Equal(2, colors.getColors().Count);

        // One scroll step selects magenta, and the HUD draws the ▪ mark beside it.
        Host.Axis("Mouse ScrollWheel", 1);
        Host.Step();
        Host.Axis("Mouse ScrollWheel", 0);
        Assert.Equal(Color.magenta, cone.color);
        Assert.Contains("▪ " + Color.magenta, Host.Drawn);
        // Cyan is not unlocked yet, so its button leaves the cone magenta.
        Host.Axis("Cyan Button", 1);
        Host.Step();
        Assert.Equal(Color.magenta, cone.color);
        Host.Axis("Cyan Button", 0);

        Host.Axis("Vertical", 1);
        Host.Step(30);
        Host.Axis("Vertical", 0);
        Assert.Equal(Vector3.zero, Body.velocity);
        // Within 200 more steps the crystal is gone and cyan is unlocked and selected at index 1.
        // The list is ordered white, cyan, magenta, and the HUD marks cyan with ▪ and magenta with
        // ▲.
        Host.Step(200);
        Assert.Null(GameObject.Find("Crystal"));
        Assert.Equal(Color.cyan, cone.color);
        Assert.Equal(1, colors.getActualColor());
        Assert.Equal(new[] { Color.white, Color.cyan, Color.magenta }, colors.getColors());
        Assert.Contains("▪ " + Color.cyan, Host.Drawn);
        Assert.Contains("▲ " + Color.magenta, Host.Drawn);

        Host.Axis("Magenta Button", 1);
        Host.Step();
        // Magenta's button now selects index 2.
        Assert.Equal(Color.magenta, cone.color);
        Assert.Equal(2, colors.getActualColor());
    }

    [Fact]
    public void ScrollSoundIsThrottledAndADeadPlayerMakesNone()
    {
        Level(() => player.GetComponent<PlayerLightColorControl>().cyanCapable = true);
        var colors = player.GetComponent<PlayerLightColorControl>();
        var sound = player.GetComponents<AudioSource>()[0];
        Host.Step(20);
        for (int i = 0; i < 2; i++)
        {
            Host.Axis("Mouse ScrollWheel", -1);
            Host.Step();
        }
        // Two scroll steps in a row leave the selection at index 0 and record only one
        // Light_change clip.
        Assert.Equal(0, colors.getActualColor());
        Assert.Single(sound.played, c => c.name.StartsWith("Light_change"));

        // The scroll axis is still held at -1, so these 21 steps keep scrolling while the dead
        // flag is set; the clip count must stay at one.
        player.GetComponent<Animator>().SetBool("dead", true);
        Host.Step(20);
        Host.Step();
        Assert.Single(sound.played, c => c.name.StartsWith("Light_change"));
    }

    [Fact]
    public void MoveAnimationAuraGlowAndCorpses()
    {
        // This test builds its objects directly, without Scenes.Levels, and checks each object
        // separately.
        var body = new GameObject("Body");
        var anim = body.AddComponent<Animator>();
        body.AddComponent<PlayerAnimation>();
        var aura = new GameObject("Aura").AddComponent<Light>();
        aura.intensity = 2;
        aura.gameObject.AddComponent<LightAuraGlow>().periodGlow = 0.1f;
        var corpses = new GameObject("Corpses").AddComponent<RandomPlayerCorpse>();
        corpses.corpsePart = new System.Collections.Generic.List<GameObject> { Host.Prefab(new GameObject("Bone")), Host.Prefab(new GameObject("Skull")) };
        corpses.count = 3;
        // Holding Q sets the move flag for that step, and releasing Q clears it.
        Host.Key(KeyCode.Q, true);
        Host.Step();
        Assert.True(anim.GetBool("move"));
        Host.Key(KeyCode.Q, false);
        Host.Step();
        Assert.False(anim.GetBool("move"));
        // Clones are counted by the "(Clone)" suffix that Instantiate appends, and three Skull
        // clones are expected.
        Assert.Equal(3, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Skull(Clone)"));
        // Tracks the lowest and highest aura intensity over 100 steps; starting from 2 with
        // periodGlow 0.1, the intensity is expected to swing between about 1 and 2.
        float low = 2, high = 0;
        for (int i = 0; i < 100; i++)
        {
            Host.Step();
            low = Mathf.Min(low, aura.intensity);
            high = Mathf.Max(high, aura.intensity);
        }
        Assert.InRange(low, 1f, 1.1f);
        Assert.InRange(high, 1.9f, 2f);
    }
}
