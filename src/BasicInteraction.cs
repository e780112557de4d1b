using UnityEngine;

/// <summary>
/// An abstract class used to handle all types of interaction between the player and an object. Inherit from this class in any new types of objects like a Switch or a LaserCutter.
/// </summary>
public abstract class BasicInteraction : MonoBehaviour, IBasicInteraction {
	
	public GameObject availableInteractionHintPrefab;

	[Tooltip("Should show a hint when an interaction with this object is available.")]
	public bool showAvailableInteractionHint;
	private GameObject availableInteractionHint;

	protected abstract void Interact();
	
	/// <summary>
	/// Subclasses overriding Start must call base.Start, or the layer and hint are never set up.
	/// </summary>
	protected virtual void Start() {
		// Setting the object's layer to the layer used by the PlayerInteractionManager.
		gameObject.layer = LayerMask.NameToLayer("BasicInteraction");

		if (availableInteractionHintPrefab == null) {
			return;
		}

		// Spawned 2 units above the object, unparented, so it does not follow the object if it
		// moves.
		availableInteractionHint = Instantiate(availableInteractionHintPrefab,
			new Vector3(transform.position.x, transform.position.y + 2, transform.position.z),
			availableInteractionHintPrefab.transform.rotation);

		availableInteractionHint.SetActive(false);
	}

	/// <summary>
	/// Called when the player is interacting.
	/// </summary>
    public void PlayerIsInteracting() {
		Interact();
    }

	/// <summary>
	/// Called when an interaction becomes available.
	/// </summary>
	public void SetInteractionAvailable() {
		if (availableInteractionHint != null) {
			// Shows the hint only when showAvailableInteractionHint is set, and hides it
			// otherwise.
			availableInteractionHint.SetActive(showAvailableInteractionHint);
		}
	}

	/// <summary>
	/// Called when and interaction becomes no longer available.
	/// </summary>
	public void SetInteractionNoLongerAvailable() {
		if (availableInteractionHint != null) {
			availableInteractionHint.SetActive(false);
		}
	}
}
