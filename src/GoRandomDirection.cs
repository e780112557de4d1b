using UnityEngine;

/// <summary>
/// Moves the object every frame along a fixed random heading picked at start plus fresh random
/// jitter, so it wanders with an overall drift.
/// </summary>
public class GoRandomDirection : MonoBehaviour {
    private Vector3 RandomDirection;

    private void Start() {
        RandomDirection = Random.insideUnitSphere;
    }

    // Update is called once per frame
    void Update() {
        transform.position += 0.16f * (0.2f * RandomDirection + 0.5f * Random.insideUnitSphere);
    }
}
