/*
 * Caches this object's box colliders in Awake and turns them all on or off together.
 */
using UnityEngine;

public class MovingPlatformColliders : MonoBehaviour {

    private BoxCollider[] colliders;

	private void Awake () {
        colliders = GetComponents<BoxCollider>();	
	}
	
	public void CollidersActivation(bool value)
    {
        foreach (BoxCollider c in colliders)
            c.enabled = value;
    }
}
