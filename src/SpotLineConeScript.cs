/*
 * A LightCollider whose own FixedUpdate is empty.
 */
using UnityEngine;

public class SpotLineConeScript : LightCollider
{
    private void FixedUpdate()
    {
    }
}
