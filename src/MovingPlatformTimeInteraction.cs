using UnityEngine;

public class MovingPlatformTimeInteraction : MovingPlatform
{
    //timer pour mesurer le temps où on sera sur state wait
    private float currenttimer;
    //variable publique pour que ce soit plus simple en Editeur
    public float waitingtime = 2.0f;

    // initialisation
    protected override void Start()
    {
        base.Start();
        //initialisation du timer
        currenttimer = 0;
    }

    protected override void FixedUpdate()
    {
        // on récupère la FixedUpdate de la classe parent
        base.FixedUpdate();
        // Time is counted only while parked. Any other state resets the timer, so each stop lasts
        // waitingtime seconds.
        if (this.currentState == this.stayPositionState)
        {
            // si on est sur le state stay on va utiliser le timer
            currenttimer += Time.deltaTime;
            if (currenttimer >= waitingtime)
            {
                // The timer is not reset here; it returns to 0 on the next step, once the state
                // has changed.
                nextGoal = getNextGoalPosition();
                currentState.toMovingState(nextGoal, traveltime);
            }
        }
        else
        {
            // sinon on le remet à 0
            currenttimer = 0;
        }
    }
}
