/*
 * Drives the camera, the firefly guide, the hint popup and the music visualiser through stepped
 * frames, and checks positions, texts, colours and scales after set frame counts. Most tests build
 * their objects inside the level callback, so they exist when build scene 1 starts; then they feed
 * input through Host.Axis and advance with Host.Step. The spectrum test instead builds loose
 * objects with no level and gives Host a fixed spectrum before any frame runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The camera, the firefly guide and its hints, the music visualiser.
public class GuideTests : GameTest
{
    /// <summary>
    /// Distance from the camera to whatever it frames, player or viewpoint; every camera assertion
    /// adds it to the framed point.
    /// </summary>
    static readonly Vector3 Offset = new Vector3(-10, 15, 6);
    /// <summary>
    /// Adds a "Camera" object with CameraScript before the test's own objects, so each level here
    /// has a camera to follow the player.
    /// </summary>
    void Level(System.Action build) => PlayerLevel(() =>
    {
        new GameObject("Camera").AddComponent<CameraScript>();
        build();
    });

    /// <summary>
    /// Finds the camera by the name Level gives it; within this class the name Camera means this
    /// position, not the Unity type.
    /// </summary>
    static Vector3 Camera => GameObject.Find("Camera").transform.position;

    [Fact]
    public void TheCameraFollowsThePlayerTouresItsViewpointsAndComesBack()
    {
        // The trigger sits two units ahead of the player, with two child viewpoints that the
        // camera is expected to visit in child order.
        Level(() =>
        {
            var trigger = new GameObject("Trigger");
            trigger.transform.position = new Vector3(2, 0, 0);
            trigger.AddComponent<BoxCollider>().isTrigger = true;
            trigger.AddComponent<CameraTrigger>();
            Scenes.Child("View1", trigger).transform.position = new Vector3(0, 0, 20);
            Scenes.Child("View2", trigger).transform.position = new Vector3(20, 0, 20);
            new GameObject("Plane").AddComponent<CameraPlaneControl>();
        });
        // After ten frames of forward input, the camera must already sit at the offset from the
        // player and the plane on the player itself.
        Host.Axis("Vertical", 1);
        Host.Step(10);
        Assert.Equal(player.transform.position + Offset, Camera);
        Assert.Equal(player.transform.position, GameObject.Find("Plane").transform.position);

        // The move to the first viewpoint starts where the camera is: no frame jumps.
        float largestMove = 0;
        // Across 70 frames, with input released after the 30th, the player walks into the trigger.
        // The largest single-frame camera move is kept, to show that the tour starts from where
        // the camera already is.
        for (int i = 0; i < 70; i++)
        {
            Vector3 before = Camera;
            Host.Step();
            largestMove = Mathf.Max(largestMove, Vector3.Distance(before, Camera));
            if (i == 29) Host.Axis("Vertical", 0);
        }
        // The trigger is gone once it fires, so walking through it again cannot restart the tour.
        Assert.Null(GameObject.Find("Trigger"));
        Assert.True(largestMove < 1, "the camera jumped " + largestMove);
        Assert.Equal(new Vector3(0, 0, 20) + Offset, Camera);
        // 110 more frames reach the second viewpoint, and 100 after that bring the camera back
        // onto the player, who has stopped.
        Host.Step(110);
        Assert.Equal(new Vector3(20, 0, 20) + Offset, Camera);
        Host.Step(100);
        Assert.Equal(player.transform.position + Offset, Camera);
    }

    /// <summary>
    /// Builds a firefly at (-6,0,0) tagged "Firefly", with a collider, a rigidbody, a child named
    /// Firefly, a Text for its speech and a Face child as its orientation object.
    /// </summary>
    static FireflyController Firefly()
    {
        var firefly = new GameObject("Guide") { tag = "Firefly" };
        firefly.transform.position = new Vector3(-6, 0, 0);
        firefly.AddComponent<BoxCollider>();
        firefly.AddComponent<Rigidbody>();
        Scenes.Child("Firefly", firefly);
        var controller = firefly.AddComponent<FireflyController>();
        controller.text = new GameObject("Speech").AddComponent<Text>();
        controller.orientationObject = Scenes.Child("Face", firefly);
        return controller;
    }

    [Fact]
    public void TheFireflyFollowsSpeaksAndATutorialListHandsItBackToThePlayer()
    {
        // The two list points, then the point above the player at the origin, all at height 1.6;
        // the tutorial is given only the first two.
        var points = new[] { new Vector3(5, 1.6f, 0), new Vector3(5, 1.6f, 5), new Vector3(0, 1.6f, 0) };
        Level(() =>
        {
            Firefly();
            var tuto = new GameObject("Tuto");
            tuto.transform.position = new Vector3(-3, 1.6f, 0);
            tuto.AddComponent<BoxCollider>().isTrigger = true;
            var manager = tuto.AddComponent<TutoTriggerManager>();
            (manager.followingListPosMovement, manager.listPos, manager.movementPriority) = (true, points.Take(2).ToArray(), 2);
            (manager.textToSay, manager.displayTextTime) = ("Par ici !", 1);
        });
        // One frame in, the firefly greets with "Hey!". By frame 101 it shows the tutorial text,
        // and 60 frames later, past the displayTextTime of 1, the text is switched off.
        var firefly = Object.FindObjectOfType<FireflyController>();
        Host.Step();
        Assert.Equal("Hey!", firefly.text.text);
        Assert.True(firefly.text.enabled);
        Host.Step(100);
        Assert.Equal("Par ici !", firefly.text.text);
        Host.Step(60);
        Assert.False(firefly.text.enabled);

        // The list's end hands the firefly back to following the player at priority 0.
        int reached = 0;
        // reached only advances when the firefly comes within 1.5 units of the next point in the
        // array, so a count of 3 within 1500 frames proves the order: both list points, then the
        // player.
        for (int i = 0; i < 1500 && reached < 3; i++)
        {
            Host.Step();
            if (Vector3.Distance(firefly.transform.position, points[reached]) < 1.5f) reached++;
        }
        Assert.Equal(3, reached);
    }

    [Fact]
    public void FireflyCircleAndOrderMovements()
    {
        Level(() => Firefly());
        var firefly = Object.FindObjectOfType<FireflyController>();
        Host.Step();
        // Circling at radius 3 with priority 2 and speed 1. After 600 frames the firefly must be
        // within 4 of the point above the player and still moving 50 frames later, so it orbits
        // rather than stopping.
        firefly.SetFireflyMove(new TurnAroundPlayerMovement(3), 2);
        firefly.speed = 1;
        Host.Step(600);
        Vector3 before = firefly.transform.position;
        Assert.True(Vector3.Distance(before, new Vector3(0, 1.6f, 0)) < 4);
        Host.Step(50);
        Assert.True(Vector3.Distance(before, firefly.transform.position) > 0.5f);
        // A target given at height 0 is expected to be reached at height 1.6, the same height the
        // other tests use.
        firefly.GoToTargetPosition(new Vector3(-8, 0, 0));
        Host.Step(600);
        Assert.True(Vector3.Distance(firefly.transform.position, new Vector3(-8, 1.6f, 0)) < 1.6f);
    }

    [Fact]
    public void AHintPopsUpAfterAStayInItsZoneAndHidesOnLeaving()
    {
        Level(() =>
        {
            var hint = new GameObject("Hint");
            hint.AddComponent<Canvas>();
            Scenes.Child("Image", hint).AddComponent<Image>();
            var anim = hint.AddComponent<HintAnimScript>();
            anim.keyboardCommandImage = new Sprite();
            var zone = new GameObject("Zone");
            // The zone is 4 units wide around the origin, so the player starts inside it.
            // Activation waits for 0.5 of stay, and leaving the zone deactivates the hint.
            zone.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
            zone.GetComponent<Collider>().isTrigger = true;
            var detector = zone.AddComponent<HintDetectorScript>();
            (detector.hintToActivate, detector.activateOnTrigerStay, detector.timeBeforeActivationOnTrigerStay, detector.desactivateOnTrigerExit) = (anim, true, 0.5f, true);
        });
        var image = GameObject.Find("Image").GetComponent<Image>();
        // After 10 frames the sprite is set but the image is hidden. 30 frames later it shows at a
        // scale near 1. Moving the player to z=10 leaves the zone, and 60 frames later the image
        // is hidden again.
        Host.Step(10);
        Assert.False(image.enabled);
        Assert.NotNull(image.sprite);
        Host.Step(30);
        Assert.True(image.enabled);
        Assert.InRange(image.rectTransform.localScale.x, 0.9f, 1.01f);
        player.transform.position = new Vector3(0, 0, 10);
        Host.Step(60);
        Assert.False(image.enabled);
    }

    [Fact]
    public void TheSpectrumScalesCubesAndSwitchesIndicatorsAndEffects()
    {
        // Adding 0.01 to the first 128 bins gives worked values: bin 2 ends at 200.01 and bin 3 at
        // 0.0101.
        var spectrum = new float[512];
        spectrum[2] = 200;
        spectrum[3] = 0.0001f;
        for (int i = 0; i < 128; i++) spectrum[i] += 0.01f;
        Host.Spectrum(spectrum);
        var cube = new GameObject("Cube");
        var visualiser = new GameObject("Visualiser");
        visualiser.AddComponent<AudioSource>().Play();
        var bars = visualiser.AddComponent<AudioVisualizer>();
        (bars.cube, bars.maxCubeDisplayed, bars.offSet) = (Host.Prefab(cube), 4, Vector3.right);

        var indicators = Enumerable.Range(0, 4).Select(i =>
        {
            var go = new GameObject("Indicator" + i);
            go.AddComponent<MeshRenderer>();
            return go.AddComponent<MusicVisualiserCubeController>();
        }).ToArray();
        var controller = new GameObject("Controller");
        controller.AddComponent<AudioSource>().Play();
        var freq = controller.AddComponent<FreqController>();
        freq.indicatorsObj = indicators;
        var effects = new GameObject("Effects");
        effects.AddComponent<MeshRenderer>();
        var effector = effects.AddComponent<FreqEffector>();
        var effector2 = effects.AddComponent<FreqEffector2>();
        var freq1 = controller.AddComponent<FreqController1>();
        (freq1.indicatorsObj, freq1.Feffector1, freq1.Feffector2) = (indicators, effector, effector2);
        Host.Step(30);

        var scales = bars.cubeVisualiseArray.Take(4).Select(c => c.transform.localScale.z).ToArray();
        // Bin 2 gets the expected logarithmic scale 1 + 160 + ln(2·200.01·1000 − 160) = 1 + 160 +
        // ln(399860) ≈ 173.90. Bin 3 gets the linear 1 + 3·0.0101·1000 = 31.3.
        Assert.Equal(1 + 160 + Mathf.Log(2 * spectrum[2] * 1000 - 160), scales[2], 2);
        Assert.Equal(1 + 3 * 0.0101f * 1000, scales[3], 2);
        // Cube 3 is expected at x = 3·√3 ≈ 5.196 along the right-pointing offset.
        Assert.Equal(new Vector3(3 * Mathf.Sqrt(3), 0, 0), bars.cubeVisualiseArray[3].transform.position);
        // Indicator 0 is lit white and indicator 1 black. The first effect is on, with its timer
        // past 0.5, and the second is off.
        Assert.Equal(Color.white, indicators[0].GetComponent<Renderer>().material.color);
        Assert.Equal(Color.black, indicators[1].GetComponent<Renderer>().material.color);
        Assert.True(effector.effectState[0]);
        Assert.False(effector.effectState[1]);
        Assert.True(effector.timer[0] > 0.5f);
        // The named float on the effects material is expected to be set to 1.
        Assert.Equal(1f, effects.GetComponent<Renderer>().material.GetFloat("Vector1_B003A86A"));
    }
}
