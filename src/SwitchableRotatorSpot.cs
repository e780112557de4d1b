using UnityEngine;

public class SwitchableRotatorSpot : Spot
{
    public Vector3 rotationSpeed = new Vector3(0, 1, 0);
    bool inRotation = false;

    protected void Update()
    {
        // The square is rotated around the Y-Axis by the amount specified. 
        if (inRotation)
            transform.Rotate(rotationSpeed);
    }

    protected override void Interact()
    {
        base.Interact();
        // Each interaction flips rotation on or off. While on, Update turns the spot by
        // rotationSpeed every frame.
        inRotation = !inRotation;
    }
}
