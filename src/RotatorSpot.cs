using UnityEngine;

public class RotatorSpot : Spot
{
    public Vector3 rotationSpeed = new Vector3(0, 1, 0);


    /// <summary>
    /// Turns by rotationSpeed degrees every rendered frame, with no deltaTime scaling.
    /// </summary>
    protected void Update()
    {
        // The square is rotated around the Y-Axis by the amount specified. 
        transform.Rotate(rotationSpeed);
    }
}
