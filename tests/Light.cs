using UnityEngine;

/// <summary>A fixed lamp whose beam (a LightCollider trigger under a Light) reaches what it overlaps.</summary>
public static class Lamp
{
    public static LightCollider Beam(Vector3 at, Color color, int priority = 1, float size = 1)
    {
        var lamp = new GameObject("Lamp");
        lamp.transform.position = at;
        lamp.AddComponent<Light>().color = color;
        var beam = Scenes.Child("Beam", lamp);
        beam.AddComponent<Rigidbody>();
        var shape = beam.AddComponent<BoxCollider>();
        shape.isTrigger = true;
        shape.size = Vector3.one * size;
        var collider = beam.AddComponent<SpotLineConeScript>();
        collider.priority = priority;
        return collider;
    }
}
