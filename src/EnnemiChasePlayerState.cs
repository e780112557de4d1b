/*
 * While chasing, each update points the navmesh agent at the player's current position and
 * switches to waiting once the player's Animator reports dead. ToChasePlayerState does nothing
 * here.
 */
using UnityEngine;

public class EnnemiChasePlayerState : IEnnemiState
{
    private AbstractEnnemi ennemiControl;
    GameObject player;

    public EnnemiChasePlayerState(AbstractEnnemi ennemiControl, GameObject player)
    {
        this.ennemiControl = ennemiControl;
        this.player = player;
    }
    public void UpdateState()
    {
        ennemiControl.GoToTargetPosition(player.transform.position);
        if(player.GetComponent<Animator>().GetBool("dead")){
            this.ToStayPositionState();
        }
    }

    public void ToPatrollState()
    {
        ennemiControl.SetState(AbstractEnnemi.EnemiStates.PATROL_STATE);
    }

    public void ToStayPositionState()
    {
        ennemiControl.SetState(AbstractEnnemi.EnemiStates.STAY_POSITION_STATE);
    }

    public void ToChasePlayerState()
    {

    }
}
