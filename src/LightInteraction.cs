/*
 * Contract for reacting to being lit or darkened by a coloured emitter; lighting carries a
 * priority.
 */
using UnityEngine;

public interface LightInteraction
{
    void Lighted(Color color, GameObject emetor, int priority);
    void Nighted(Color color, GameObject emetor);

}
