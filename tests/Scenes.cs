/*
 * Static builders that lay out test scenes: Child parents a new object, Levels registers one scene
 * per index, and Player assembles the player group. Levels hands Host.Scene a callback, so a
 * scene's objects are created only when Host runs it: the GameControl first, then whatever the
 * caller's build adds for that index.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>The objects a level scene holds, as the tests create them.</summary>
public static class Scenes
{
    public static GameObject Child(string name, GameObject parent, Vector3 local = default)
    {
        var go = new GameObject(name);
        // Passing false to SetParent keeps local values, and localPosition is set afterwards, so
        // the child sits at local relative to the parent whatever the parent's transform is.
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = local;
        return go;
    }

    /// <summary>Build scenes named "Level i"; each holds the GameControl and what build adds.</summary>
    public static void Levels(int count, System.Action<int> build = null)
    {
        for (int i = 0; i < count; i++)
        {
            // Copies the loop variable so each callback keeps its own index.
            int index = i;
            // Index 0 is named StartScene rather than a level name.
            Host.Scene(i == 0 ? "StartScene" : "Level " + i, () =>
            {
                new GameObject("GameControl").AddComponent<GameControl>();
                build?.Invoke(index);
            });
        }
    }

    /// <summary>The player group: body parts with the head, the light cone with its beam, the aura.</summary>
    public static PlayerController Player(Vector3 at)
    {
        var player = new GameObject("PlayerGroup") { tag = "PlayerGroup" };
        player.transform.position = at;
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<Animator>();
        player.AddComponent<NavMeshAgent>();
        player.AddComponent<AudioSource>();
        // There are two AudioSources; the tests read recorded clips from the first one.
        player.AddComponent<AudioSource>();
        player.AddComponent<CheckpointManager>();
        player.AddComponent<PlayerGroupSoundManager>();
        var controller = player.AddComponent<PlayerController>();
        var colors = player.AddComponent<PlayerLightColorControl>();

        var body = Child("Body", player);
        body.AddComponent<AnimationPlayer>();
        var head = Child("Tete", body, new Vector3(0, 1.68f, 0));
        head.AddComponent<MeshRenderer>();
        for (int i = 2; i <= 5; i++) Child("Part" + i, body, new Vector3(0, 0, -0.2f * i));
        // The head Tete is shared by the colour control and the light control.
        colors.tete = head;

        var cone = Child("PlayerLight", player, new Vector3(0, 1, 0));
        cone.AddComponent<Light>();
        var control = cone.AddComponent<PlayerLightControl>();
        control.tete = head;
        // Mask 1 covers only the Default layer.
        control.layermaskRayhit = 1;
        // The trigger box is 5 long and centred 2.5 ahead, so it spans from the cone out to 5
        // units in front of it.
        var beam = Child("Beam", cone, new Vector3(0, 0, 2.5f));
        // The beam and the aura sit on layer 2, Unity's Ignore Raycast layer, which mask 1 leaves
        // out.
        beam.layer = 2;
        var beamShape = beam.AddComponent<BoxCollider>();
        beamShape.size = new Vector3(1, 1, 5);
        beamShape.isTrigger = true;
        beam.AddComponent<LightCollider>();

        var aura = Child("PlayerLightAura", player);
        aura.layer = 2;
        aura.AddComponent<Light>();
        aura.AddComponent<SphereCollider>().isTrigger = true;
        return controller;
    }
}
