/*
 * Waits in place for seekTime seconds, counted in fixed steps, then returns to patrol. A seekTime
 * of 0 or less makes it wait until some other call moves it on. ToStayPositionState restarts the
 * wait.
 */
using UnityEngine;

public class EnnemiStayPositionState : IEnnemiState
{
    private AbstractEnnemi ennemiControl;
    private float seekTime;
    private float currentTimer;
    public EnnemiStayPositionState(AbstractEnnemi ennemiControl, float seekT)
    {
        this.ennemiControl = ennemiControl;
        this.seekTime = seekT;
        this.currentTimer = 0.0f;
    }
    public void UpdateState()
    {
        if(this.seekTime > 0.0f){
            this.currentTimer += Time.deltaTime;
            // With the default 1.5 s and a 0.02 s step, patrol resumes on the step that pushes the
            // timer past 1.5.
            if(this.currentTimer > this.seekTime){
                this.ToPatrollState();
            }
        }
    }

    public void ToPatrollState()
    {
        ennemiControl.SetState(AbstractEnnemi.EnemiStates.PATROL_STATE);
        currentTimer = 0.0f;
    }

    public void ToStayPositionState()
    {
        currentTimer = 0.0f;
    }

    public void ToChasePlayerState()
    {
        ennemiControl.SetState(AbstractEnnemi.EnemiStates.CHASE_PLAYER_STATE);
        currentTimer = 0.0f;
    }
}
