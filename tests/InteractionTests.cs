/*
 * Checks the interaction flow: a player carrying a trigger sphere with PlayerBasicInteraction,
 * interactable objects that show a hint bubble while in reach, and what the Interact axis does to
 * spots and fireflies. A last test runs the laser tutorial's camera switch. Interactables are
 * built in the level callback of build scene 1, so the player exists before Host.Start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Interactions with spots, fireflies and the laser tutorial.
public class InteractionTests : GameTest
{
    /// <summary>
    /// The hint bubble prefab is a TextMesh holding the prompt plus an InteractBubble, cloned once
    /// for each object in reach.
    /// </summary>
    static GameObject Hint()
    {
        var hint = new GameObject("Hint");
        hint.AddComponent<TextMesh>();
        hint.AddComponent<InteractBubble>();
        return Host.Prefab(hint);
    }

    /// <summary>
    /// Gives a BasicInteraction what the tests inspect: a collider, an audio source, a child light
    /// for its colour, a renderer, and the hint prefab with hints turned on.
    /// </summary>
    static T Interactable<T>(string name, Vector3 at) where T : BasicInteraction
    {
        var go = new GameObject(name);
        go.transform.position = at;
        go.AddComponent<BoxCollider>();
        go.AddComponent<AudioSource>();
        Scenes.Child("Light", go).AddComponent<Light>();
        go.AddComponent<MeshRenderer>();
        var interaction = go.AddComponent<T>();
        interaction.availableInteractionHintPrefab = Hint();
        interaction.showAvailableInteractionHint = true;
        return interaction;
    }

    static PlayerController Player()
    {
        var player = Scenes.Player(Vector3.zero);
        var reach = Scenes.Child("Interaction", player.gameObject);
        reach.AddComponent<SphereCollider>().isTrigger = true;
        reach.AddComponent<PlayerBasicInteraction>();
        return player;
    }

    /// <summary>
    /// Holds Interact for exactly one frame, so each call counts as one press.
    /// </summary>
    static void Interact()
    {
        Host.Axis("Interact", 1);
        Host.Step();
        Host.Axis("Interact", 0);
    }

    [Fact]
    public void EnteringShowsTheHintAndInteractActsOnTheObject()
    {
        Scenes.Levels(2, i =>
        {
            if (i == 0) return;
            var player = Player();
            // Both objects sit 0.8 units from the player, inside its reach, so both get a bubble.
            Interactable<RotableSpot>("Spot", new Vector3(0.8f, 0, 0)).colorName = "m";
            Interactable<Luciole>("Luciole", new Vector3(-0.8f, 0, 0)).colorName = "y";
        });
        Host.Start(1);
        Host.Step();
        var spot = Object.FindObjectOfType<RotableSpot>();
        // Layer 8 is the one GameTest names "BasicInteraction".
        Assert.Equal(8, spot.gameObject.layer);
        var hint = Object.FindObjectsOfType<InteractBubble>().First();
        Assert.Equal("\"E\" pour intéragir.", hint.GetComponent<TextMesh>().text);
        Assert.Equal(2, Object.FindObjectsOfType<InteractBubble>().Length);
        Assert.Equal(Color.magenta, spot.GetComponentInChildren<Light>().color);
        Assert.Equal(Color.yellow, GameObject.Find("Luciole").GetComponentInChildren<Light>().color);

        // One press removes the Luciole, turns the spot by 1 degree and plays its sound once.
        // Moving to z=10 afterwards leaves a single bubble.
        Interact();
        Host.Step();
        Assert.Null(GameObject.Find("Luciole"));
        Assert.Equal(1f, spot.transform.rotation.eulerAngles.y, 2);
        Assert.Single(spot.GetComponent<AudioSource>().played);

        Object.FindObjectOfType<PlayerController>().transform.position = new Vector3(0, 0, 10);
        Host.Step();
        Assert.Single(Object.FindObjectsOfType<InteractBubble>());
    }

    [Fact]
    public void SpotsColourByNameAndASwitchableSpotTogglesItsRotation()
    {
        Scenes.Levels(2, i =>
        {
            if (i == 0) return;
            Player();
            // Only the switchable spot is in reach; the other two sit 20 units away.
            Interactable<SwitchableRotatorSpot>("Switch", new Vector3(0.8f, 0, 0)).colorName = "Cyan";
            Interactable<FixedSpot>("Fixed", new Vector3(20, 0, 0)).colorName = "purple";
            Interactable<RotatorSpot>("Rotator", new Vector3(-20, 0, 0)).colorName = "y";
        });
        Host.Start(1);
        Host.Step();
        var rotator = Object.FindObjectOfType<SwitchableRotatorSpot>();
        var fixedSpot = Object.FindObjectOfType<FixedSpot>();
        // The name "purple" leaves the fixed spot white, while "Cyan" gives the switchable spot
        // cyan.
        Assert.Equal(Color.white, fixedSpot.GetComponentInChildren<Light>().color);
        Assert.Equal(Color.white, fixedSpot.GetComponent<Renderer>().material.GetColor("_EmissionColor"));
        Assert.Equal(Color.cyan, rotator.GetComponent<Renderer>().material.GetColor("_EmissionColor"));
        Host.Step(10);
        // After 11 frames the rotator has turned 11 degrees, one per frame, while the switchable
        // spot still waits at 0.
        Assert.Equal(0f, rotator.transform.rotation.eulerAngles.y, 2);
        Assert.Equal(11f, Object.FindObjectOfType<RotatorSpot>().transform.rotation.eulerAngles.y, 2);

        // The press plus 9 frames is 10 frames of turning, so 10 degrees. The second press stops
        // it, and it stays at 10 after 10 more frames.
        Interact();
        Host.Step(9);
        Assert.Equal(10f, rotator.transform.rotation.eulerAngles.y, 2);
        Interact();
        Host.Step(9);
        Assert.Equal(10f, rotator.transform.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void LaserTutorialShowsTheDemoCameraAndTheSpotFollowsItsTarget()
    {
        var main = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var demoCamera = new GameObject("Demo Camera").AddComponent<Camera>();
        demoCamera.enabled = false;
        var spot = new GameObject("Demo Spot").AddComponent<DemoSpot>();
        spot.target = new GameObject("Target");
        spot.target.transform.position = new Vector3(5, 3, 0);
        new GameObject("Tutorial").AddComponent<TutolaserMain>();
        Host.Step(200);
        Assert.False(main.enabled);
        Assert.True(demoCamera.enabled);
        // The target is at (5,3,0). A forward x of 1, rather than 5/√34 ≈ 0.86, means the spot
        // ends facing straight along x with the height difference left out.
        Assert.Equal(1f, spot.transform.forward.x, 2);
    }
}
