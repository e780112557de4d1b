/*
 * Enemy state contract: an update step plus patrol, hold-position and chase transitions.
 */
using UnityEngine;

public interface EnnemiStates
{
	void UpdateState();

	void toPatrollState();
	void toStayPositionState();
	void toChasePlayerState();
}
