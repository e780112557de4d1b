/*
 * Tests the key door. Door builds a door with two letters, two outside symbols, a firefly prefab
 * and a broken-door prefab of four stones. Lighting the door sends one firefly to each symbol, and
 * lighting both symbols hides the door, spawns and activates the broken version, scatters its
 * stones and then destroys everything.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The key door.
public class DoorTests : GameTest
{
    /// <summary>
    /// The door stays inactive while its fields are filled, because Unity delays Awake on an
    /// inactive object until it is activated. Symbols stand at x -5 and 5, z 5, and each points
    /// back at the door. The stones run from x -1.5 to 1.5.
    /// </summary>
    static PorteCles Door()
    {
        new GameObject("PlayerGroup").transform.position = new Vector3(0, 0, -5);
        new GameObject("Camera").AddComponent<CameraScript>();
        var door = new GameObject("Door");
        door.AddComponent<BoxCollider>();
        door.AddComponent<MeshRenderer>();
        var firefly = new GameObject("Firefly");
        firefly.AddComponent<MeshRenderer>();
        firefly.AddComponent<AnimationDragonTargetPos>();
        var broken = new GameObject("Broken");
        broken.AddComponent<AnimationDestructionPorte>();
        for (int i = 0; i < 4; i++) Scenes.Child("Stone" + i, broken, new Vector3(i - 1.5f, 0, 0)).AddComponent<AnimationDestructionPorteCube>();
        door.SetActive(false);
        var porte = door.AddComponent<PorteCles>();
        (porte.luciole, porte.destructedPorte) = (Host.Prefab(firefly), Host.Prefab(broken));
        porte.lettresPortes = new List<GameObject>();
        porte.lettresExternes = new List<GameObject>();
        for (int i = 0; i < 2; i++)
        {
            porte.lettresPortes.Add(Scenes.Child("Letter" + i, door, new Vector3(i, 1, 0)));
            porte.lettresPortes[i].AddComponent<MeshRenderer>();
            var symbol = new GameObject("Symbol" + i);
            symbol.transform.position = new Vector3(10 * i - 5, 0, 5);
            symbol.AddComponent<MeshRenderer>();
            symbol.AddComponent<SymbolInteraction>().porte = door;
            porte.lettresExternes.Add(symbol);
        }
        door.SetActive(true);
        return porte;
    }

    static Color Glow(GameObject go) => go.GetComponent<Renderer>().material.GetColor("_EmissionColor");

    [Fact]
    public void LightingTheDoorSendsFirefliesToItsSymbolsAndLightingThemAllBreaksItOpen()
    {
        var door = Door();
        global::Lamp.Beam(Vector3.zero, Color.cyan);
        Host.Step(130);
        var fireflies = Object.FindObjectsOfType<AnimationDragonTargetPos>();
        // One firefly is expected per symbol, so two, and by step 330 both must report that they
        // have arrived.
        Assert.Equal(2, fireflies.Length);
        Host.Step(200);
        Assert.All(fireflies, f => Assert.True(f.GetArrived()));
        // The door is still lit as its symbols are lit.

        door.lettresExternes[0].GetComponent<SymbolInteraction>().PlayerIsInteracting();
        // With one symbol lit, its colour is one of the three beam colours, the matching door
        // letter shows the same colour, and the door has not broken yet.
        Host.Step();
        Color symbolColour = Glow(door.lettresExternes[0]);
        Assert.Contains(symbolColour, new[] { Color.cyan, Color.magenta, Color.yellow });
        Assert.Equal(symbolColour, Glow(door.lettresPortes[0]));
        Assert.Null(Object.FindObjectOfType<AnimationDestructionPorte>());

        door.lettresExternes[1].GetComponent<SymbolInteraction>().PlayerIsInteracting();
        // The second symbol completes the set. Within two steps the door renderer is off and the
        // broken door is spawned and activated.
        Host.Step(2);
        Assert.False(door.GetComponent<Renderer>().enabled);
        var broken = Object.FindObjectOfType<AnimationDestructionPorte>();
        Assert.True(broken.activated);
        Host.Step(20);
        Assert.NotEqual(-1.5f, broken.transform.GetChild(0).position.x);
        Host.Step(150);
        // Assert.False(door) relies on Unity treating a destroyed object as false. All stones are
        // gone by this point as well.
        Assert.False(door);
        Assert.Equal(0, broken.transform.childCount);
    }

    [Fact]
    public void AnUnlitDoorSendsNoFireflies()
    {
        Door();
        // The beam is 30 units away from the door, so the door is never lit and no fireflies
        // appear.
        global::Lamp.Beam(new Vector3(0, 0, 30), Color.cyan);
        Host.Step(300);
        Assert.Empty(Object.FindObjectsOfType<AnimationDragonTargetPos>());
    }
}
