/*
 * Tests the procedural decor generators, the decorative animation scripts, the two rope builders,
 * the screenshot key and the post-processing material cache. Objects are built in code, the frames
 * are advanced with Host.Step, and the assertions check positions, scales, child counts and
 * emission colours. Generators instantiate prefabs made by the Prefab helper, and most checks read
 * a generator's direct children through Children. The rope test sets fields by reflection so the
 * same checks run on both rope types. The material test follows MaterialFactory from its first
 * Get, through caching and Dispose, to a fresh Get.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

// Procedural decor, decorative animations, the rope, the screenshot, the material cache.
public class DecorTests : GameTest
{
    /// <summary>
    /// The object is built with the listed components and returned through Host.Prefab, so the
    /// generators instantiate it. That is why the assertions look for names such as "b(Clone)" and
    /// "Piece(Clone)".
    /// </summary>
    static GameObject Prefab(string name, params System.Type[] components)
    {
        var go = new GameObject(name);
        foreach (var type in components) go.AddComponent(type);
        return Host.Prefab(go);
    }

    /// <summary>
    /// Only direct children are returned, in sibling order. The letters and spiral assertions
    /// depend on that order.
    /// </summary>
    static Transform[] Children(Component c) => Enumerable.Range(0, c.transform.childCount).Select(c.transform.GetChild).ToArray();

    [Fact]
    public void GeneratorsPlaceTheirPrefabsAndEmittersReleaseCubes()
    {
        var empty = Prefab("Empty");
        var piece = Prefab("Piece", typeof(MeshRenderer), typeof(AnimationSinusoid), typeof(RandomMove));
        var herb = Prefab("Herb", typeof(MeshRenderer));
        Scenes.Child("Blade", herb).AddComponent<MeshRenderer>();
        var line = Prefab("Line");
        Scenes.Child("Glow", line).AddComponent<MeshRenderer>();
        // Each line the LineCreator places carries this glow script on its child, so the two-point
        // path below yields two glows.
        line.transform.GetChild(0).gameObject.AddComponent<AnimationMaterialLineCube>();

        // The circle sits at the origin, so radius 2 shows up directly as a distance of 2 from the
        // world origin for each child.
        var circle = Make<PositionnementCircle>("Circle", Vector3.zero);
        (circle.empty, circle.count, circle.radius) = (empty, 4, 2);
        // With count 4, one turn and taille 2, the expected heights are 0, 0.5, 1 and 1.5, which
        // are steps of 2 / 4. The height 2 itself is never reached.
        var spiral = Make<PositionnementSpirale>("Spiral", new Vector3(10, 0, 0));
        (spiral.empty, spiral.count, spiral.taille, spiral.numberTour) = (empty, 4, 2, 1);
        var lamp = Make<PositionnementLampe>("Lamp", new Vector3(20, 0, 0));
        (lamp.empty, lamp.count) = (empty, 3);
        // Snow has count 2, yet four children are expected, and each has an emission colour with
        // green between 0.5 and 1.
        var snow = Make<PositionnementNeige>("Snow", new Vector3(30, 0, 0));
        (snow.cube, snow.count) = (Prefab("Flake", typeof(MeshRenderer), typeof(AnimationSinusoid)), 2);
        // Five tufts are expected. Each blade's emission has red 0 and green plus blue near 1.
        var grass = Make<HerbeCreator>("Grass", new Vector3(40, 0, 0));
        (grass.herbe, grass.count, grass.range) = (herb, 5, new float[] { 2, 2 });
        // The text "ba" is laid out in text order, b then a, not in the order of the alphabet
        // list.
        var letters = Make<AlphabetCreator>("Letters", new Vector3(50, 0, 0));
        (letters.alphabet, letters.text) = (new System.Collections.Generic.List<GameObject> { Prefab("a"), Prefab("b") }, "ba");
        var lines = Make<LineCreator>("Lines", new Vector3(60, 0, 0));
        lines.lineObject = line;
        // The two path points are 2 apart. That spacing is the x scale expected on the first
        // glow's parent.
        var path = Scenes.Child("Path", lines.gameObject);
        path.AddComponent<ListPos>();
        Scenes.Child("P1", path, new Vector3(2, 0, 0));
        Scenes.Child("P2", path, new Vector3(2, 0, 2));
        var emitter = Make<EmissionCube>("Emitter", new Vector3(70, 0, 0));
        (emitter.cube, emitter.deltaEmission, emitter.scaling, emitter.lifeTime) = (Prefab("Spark", typeof(MeshRenderer), typeof(Rigidbody), typeof(CubeMoving)), 0.1f, 0.5f, 5);
        // Count 4 with piece as both the object and the luciole gives 16 RandomMove scripts after
        // 30 steps, and at least one ring must have turned.
        var sphere = Make<PositionnementSphere>("Sphere", new Vector3(80, 0, 0));
        (sphere.count, sphere.radius, sphere.objectToCreate, sphere.empty, sphere.luciole) = (4, 2, piece, empty, piece);
        CreationArbre tree = null;
        SpashCreator splash = null;
        Host.Build(() =>
        {
            // This is built inside Host.Build rather than directly. With probaBranche 0 no side
            // branch is taken, so exactly nombreCubesBranchePrincipal, 3, children are expected.
            tree = Make<CreationArbre>("Tree", new Vector3(90, 0, 0));
            (tree.isRoot, tree.nombreCubesBranchePrincipal, tree.cube, tree.probaBranche) = (true, 3, empty, 0);
            // Two lines of length 3 with zero random amplitude give two children holding 3 each.
            splash = Make<SpashCreator>("Splash", new Vector3(100, 0, 0));
            (splash.empty, splash.lineParent, splash.nbLine, splash.lengthLine, splash.amplitudeRandomLenght) = (empty, empty, 2, 3, 0);
        });
        // This single step lets every generator run its setup before the first assertions.
        Host.Step();

        Assert.All(Children(circle), t => Assert.Equal(2f, t.position.magnitude, 3));
        Assert.Equal(new[] { 0f, 0.5f, 1f, 1.5f }, Children(spiral).Select(t => (float)System.Math.Round(t.position.y, 3)));
        Assert.All(Children(lamp), t => Assert.Equal(0.2f, t.localScale.x, 3));
        Assert.Equal(4, Children(snow).Length);
        Assert.All(Children(snow), t => Assert.InRange(t.GetComponent<Renderer>().material.GetColor("_EmissionColor").g, 0.5f, 1f));
        Assert.Equal(5, Children(grass).Length);
        Assert.All(Children(grass), t =>
        {
            Color c = t.GetChild(0).GetComponent<Renderer>().material.GetColor("_EmissionColor");
            Assert.Equal(0f, c.r);
            Assert.True(c.g + c.b > 0.99f);
        });
        Assert.Equal(new[] { "b(Clone)", "a(Clone)" }, Children(letters).Select(t => t.name));
        Assert.Equal(3, Children(tree).Length);
        Assert.Equal(new[] { 3, 3 }, Children(splash).Select(t => t.childCount));
        var glows = lines.GetComponentsInChildren<AnimationMaterialLineCube>();
        Assert.Equal(2, glows.Length);
        Assert.Equal(2f, glows[0].transform.parent.localScale.x, 3);
        // The first glow must link to the second through nextLine, so the animation can pass along
        // the line in order.
        Assert.Same(glows[1], glows[0].nextLine);

        // Ring rotations are recorded before stepping, so the later check can show that at least
        // one ring turned.
        var rings = Children(sphere).Select(t => t.rotation.eulerAngles).ToArray();
        Host.Step(30);
        Assert.Equal(16, sphere.GetComponentsInChildren<RandomMove>().Length);
        // After stepping, the glow's texture offset has moved to a positive x.
        Assert.True(glows[0].GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x > 0);
        Assert.True(Object.FindObjectsOfType<CubeMoving>().Length >= 8);
        Assert.Contains(Children(sphere).Select((t, i) => t.rotation.eulerAngles != rings[i]), turned => turned);
    }

    [Fact]
    public void AnimationsMoveTurnScaleAndColourTheirObjects()
    {
        // By step 25 the appear animation has scaled its object to about 0.5, and by step 500 it
        // is at full scale 1.
        var grow = Make<AnimationApparition>("Grow", Vector3.zero);
        var cascade = Make<AnimationCascade>("Cascade", new Vector3(10, 0, 0));
        cascade.cubeEmis = Prefab("Drop", typeof(AnimationCubeMoveCascade));
        var path = Scenes.Child("Path", cascade.gameObject);
        path.AddComponent<ListPos>();
        Scenes.Child("P1", path, new Vector3(0, -5, 0));
        var circle = Make<AnimationCircle>("Circle", new Vector3(20, 0, 0));
        var bead = Scenes.Child("Bead", circle.gameObject);
        var spikes = Make<AnimationMonstrePiques2>("Spikes", new Vector3(30, 0, 0));
        var spike = Scenes.Child("Spike", spikes.gameObject);
        var gull = Make<AnimationMouette>("Gull", new Vector3(40, 0, 0));
        (gull.amplitudeBetweenEachCubes, gull.isRight) = (0.1f, true);
        var wing = Scenes.Child("Wing", gull.gameObject);
        var organ = Make<AnimationOrgue>("Organ", new Vector3(50, 0, 0));
        organ.tremble = true;
        organ.orguesParts.Add(Scenes.Child("Pipe", organ.gameObject));
        // The tip's local scale is expected at 0.76 and its local y must have moved.
        var root = Make<AnimationRacine>("Root", new Vector3(60, 0, 0));
        (root.vit, root.rayon, root.TentaculeDirection, root.evolutionPosition) = (1, 1, Vector3.up, 0.1f);
        var tip = Scenes.Child("Tip", root.gameObject);
        var creator = Make<Animation_Creator>("Creator", new Vector3(70, 0, 0));
        (creator.vit, creator.TentaculeDirection) = (1, Vector3.up);
        var bob = Make<AnimationSinusoid>("Bob", new Vector3(80, 0, 0));
        bob.timeFactor = 1;
        // The Rigidbody starts at x 90 and is expected at 89.5 after 25 steps.
        var straight = Make<Rigidbody>("Straight", new Vector3(90, 0, 0));
        straight.gameObject.AddComponent<AnimationStraightLineMove>();
        var wander = Make<GoRandomDirection>("Wander", new Vector3(100, 0, 0));
        // With lifeTime 0.5 the object has visibly rescaled by step 25 and is destroyed by step
        // 500, so Find returns null.
        var life = Make<LifeTime>("Life", new Vector3(110, 0, 0));
        life.lifeTime = 0.5f;
        // Keep and Luciole are only created so their scripts run alongside the others. Nothing is
        // asserted about them.
        Make<DontDestroyScript>("Keep", Vector3.zero);
        Make<AnimationLuciole>("Luciole", Vector3.zero);
        var firstBorn = Make<AnimationFirstBorn>("FirstBorn", new Vector3(120, 0, 0));
        firstBorn.playerTransform = new GameObject("Player").transform;
        // The dragon uses itself as ObjStart. A cyan beam at x 30 is made, and the dragon,
        // starting at x 130, is expected below x 115 by step 500.
        var dragon = Make<AnimationDragon>("Dragon", new Vector3(130, 0, 0));
        (dragon.ObjStart, dragon.distanceDetection, dragon.timeRandomDirection) = (dragon.gameObject, 1, 1);
        dragon.gameObject.AddComponent<MeshRenderer>();
        dragon.gameObject.AddComponent<BoxCollider>();
        global::Lamp.Beam(new Vector3(30, 0, 0), Color.cyan, 1, 250);
        var flower = Make<AnimationDrakeFleur>("Drake", new Vector3(140, 0, 0));
        flower.gameObject.AddComponent<MeshRenderer>();
        flower.gameObject.AddComponent<BoxCollider>();

        Host.Step(25);
        Assert.Equal(0.5f, grow.transform.localScale.x, 1);
        Assert.Contains(Children(cascade), t => t.name == "Drop(Clone)");
        Assert.NotEqual(0f, bead.transform.position.y);
        Assert.True(spike.transform.rotation.eulerAngles.z > 1);
        Assert.NotEqual(0f, wing.transform.position.y);
        Assert.NotEqual(0f, organ.orguesParts[0].transform.rotation.eulerAngles.z);
        Assert.NotEqual(0f, tip.transform.localPosition.y);
        Assert.Equal(0.76f, tip.transform.localScale.x, 3);
        Assert.NotEqual(0f, creator.transform.position.y);
        Assert.NotEqual(0f, bob.transform.position.y);
        Assert.Equal(89.5f, straight.transform.position.x, 2);
        Assert.NotEqual(new Vector3(100, 0, 0), wander.transform.position);
        Assert.NotEqual(new Vector3(120, 0, 0), firstBorn.transform.position);
        Assert.NotEqual(new Vector3(140, 0, 0), flower.transform.position);
        Assert.NotEqual(Vector3.one, life.transform.localScale);
        // With 475 more steps the total is 500.
        Host.Step(475);
        Assert.Null(GameObject.Find("Life"));
        Assert.Equal(Vector3.one, grow.transform.localScale);
        Assert.True(dragon.transform.position.x < 115);
    }

    [Fact]
    public void RopesChainTheirHingedLinksFromTheHookAndHangTheWeight()
    {
        // Each link prefab has both a 2D rigidbody and a hinge, so every link can be connected to
        // the one before it.
        var link = Prefab("Link", typeof(Rigidbody2D), typeof(HingeJoint2D));
        var hook = Make<Rigidbody2D>("Hook", new Vector3(0, 10, 0));
        // Rope and RopeT are set up by reflection through the same public field names, including
        // "weigth" as spelled. Both passes share the same hook, and each pass gets a new weight.
        foreach (var type in new[] { typeof(Rope), typeof(RopeT) })
        {
            var weight = Make<Weight>("Weight", Vector3.zero);
            var rope = new GameObject(type.Name).AddComponent(type);
            type.GetField("hook").SetValue(rope, hook);
            type.GetField("linkPrefab").SetValue(rope, link);
            type.GetField("weigth").SetValue(rope, weight);
            type.GetField("links").SetValue(rope, 3);
            // One step builds the chain of 3 links under the rope object.
            Host.Step();
            var links = Children(rope);
            Assert.Equal(3, links.Length);
            Assert.Same(hook, links[0].GetComponent<HingeJoint2D>().connectedBody);
            // The first link hangs from the hook and each later link hangs from the previous one,
            // as shown for links 1 and 2.
            Assert.Same(links[1].GetComponent<Rigidbody2D>(), links[2].GetComponent<HingeJoint2D>().connectedBody);
            var hanger = weight.GetComponent<HingeJoint2D>();
            Assert.Same(links[2].GetComponent<Rigidbody2D>(), hanger.connectedBody);
            // The weight hangs from the last link at anchor (0, -0.6). With
            // autoConfigureConnectedAnchor off, the physics engine keeps that anchor and does not
            // recompute it.
            Assert.Equal(new Vector2(0, -0.6f), hanger.connectedAnchor);
            Assert.False(hanger.autoConfigureConnectedAnchor);
        }
    }

    [Fact]
    public void SpaceWritesTheScreenshot()
    {
        // The path resolves against the working directory. The file is deleted first, so the
        // existence check does not pick up a file from an earlier run.
        string file = Path.GetFullPath("NaviScreenShot1.png");
        File.Delete(file);
        new GameObject("Capture").AddComponent<ScreenShotCapture>();
        Host.Step();
        Assert.False(File.Exists(file));
        Host.Key(KeyCode.Space, true);
        Host.Step();
        // The first four bytes are compared with a fixed header, and the file is removed
        // afterwards.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(file).Take(4));
        File.Delete(file);
    }

    [Fact]
    public void TheMaterialFactoryCachesOneNamedMaterialPerShader()
    {
        // Only these two shader names can be found, so "Missing" below has no shader.
        Host.Shaders("Hidden/Post FX/Bloom", "Uber");
        var factory = new MaterialFactory();
        Material bloom = factory.Get("Hidden/Post FX/Bloom");
        // The name is "PostFX - " plus the last path segment, so "Hidden/Post FX/Bloom" gives
        // "PostFX - Bloom" and "Uber" gives "PostFX - Uber".
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
        // A second Get for the same shader returns the cached instance, while an unknown shader
        // throws ArgumentException.
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Assert.Equal("PostFX - Uber", factory.Get("Uber").name);
        Assert.Throws<System.ArgumentException>(() => factory.Get("Missing"));

        // After Dispose and one step, Unity's overloaded == reports the destroyed material as
        // null. A later Get then builds a new instance, which shows the cache was cleared.
        factory.Dispose();
        Host.Step();
        Assert.True(bloom == null);
        Assert.NotSame(bloom, factory.Get("Hidden/Post FX/Bloom"));
    }
}
