/*
 * An enemy drawn by light. With priority at or above lightTreshold it chases a player-group
 * emitter, or else it goes to the emitter's position and waits there with seekTime 2.
 */
using UnityEngine;

public class EnemyStateLightLoverPatrol : AbstractEnnemi
{
    public int lightTreshold = 1;

    protected override void Lighted(Color color, GameObject emetor, int priority)
    {
        if (priority >= lightTreshold)
        {
            // The player's own beam is tagged PlayerGroup: the enemy then chases the player.
            if (emetor.tag == "PlayerGroup")
            {
                currentState.ToChasePlayerState();
            }
            else
            {
                GoToTargetPosition(emetor.transform.position);
                currentState.ToStayPositionState();
                seekTime = 2;
            }
        }
        else
        {
            Nighted(color, emetor);
        }
    }

    protected override void Nighted(Color color, GameObject emetor) {}
} 
