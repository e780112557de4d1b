public interface IConeState
{
	void UpdateState();

	/// <summary>
	/// Each method switches the cone to the named state.
	/// </summary>
	void ToIdleState();
	void ToRotationState();
}
