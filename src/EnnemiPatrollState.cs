/*
 * Each update first moves the patrol target on if the enemy has reached it, then sends the agent
 * there, so the agent heads for the updated checkpoint. This state can leave for waiting or
 * chasing; ToPatrollState does nothing.
 */
using UnityEngine;

public class EnnemiPatrollState : IEnnemiState
{
    private AbstractEnnemi ennemiControl;

    public EnnemiPatrollState(AbstractEnnemi ennemiControl)
    {
        this.ennemiControl = ennemiControl;
    }
    public void UpdateState()
    {
        this.ennemiControl.CheckDistanceToPatrollTarget();
        this.ennemiControl.GoToTargetPosition();
    }

    public void ToPatrollState()
    {
        
    }

    public void ToStayPositionState()
    {
        ennemiControl.SetState(AbstractEnnemi.EnemiStates.STAY_POSITION_STATE);
    }

    public void ToChasePlayerState()
    {
        ennemiControl.SetState(AbstractEnnemi.EnemiStates.CHASE_PLAYER_STATE);
    }
}
