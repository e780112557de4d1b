/// <summary>
/// Interaction contract: react when the player interacts, and toggle whether interaction is
/// available.
/// </summary>
public interface IBasicInteraction
{
	void PlayerIsInteracting();

	void SetInteractionAvailable();

    void SetInteractionNoLongerAvailable();
}
