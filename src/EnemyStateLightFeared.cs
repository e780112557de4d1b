/*
 * An enemy that freezes when lit with enough priority: it enters the stay state, targets its own
 * position and sets seekTime to 2; weaker light changes nothing.
 */
using UnityEngine;

public class EnemyStateLightFeared : AbstractEnnemi
{
    public int lightTreshold = 1;

    protected override void Lighted(Color color, GameObject emetor, int priority)
    {
        if (priority >= lightTreshold)
        {
            currentState.ToStayPositionState();
            GoToTargetPosition(transform.position);
            seekTime = 2;
        }
        else
        {
            Nighted(color, emetor);
        }
    }

    protected override void Nighted (Color color, GameObject emetor) {}
}
