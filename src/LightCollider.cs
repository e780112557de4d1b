using System.Collections.Generic;
using UnityEngine;

public class LightCollider : MonoBehaviour
{
    public int priority = 1;
    private List<LightInteraction> lighted = new List<LightInteraction>();
    /// <summary>
    /// Each physics step, every LightObject on the touched object is offered this beam's colour,
    /// emitter and priority, and every LightInteraction on it is lighted with them.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        LightObject[] lightObjectList = other.gameObject.GetComponents<LightObject>();
        foreach(LightObject lightObject in lightObjectList)
        {
            lightObject.Light(this.GetComponentInParent<Light>().color, this.gameObject, priority);
        }
        foreach (LightInteraction interaction in other.gameObject.GetComponents<LightInteraction>())
        {
            interaction.Lighted(this.GetComponentInParent<Light>().color, this.gameObject, priority);
            if (!lighted.Contains(interaction)) lighted.Add(interaction);
        }
    }

    /// <summary>
    /// The beam stopped touching an object: its LightInteractions are nighted.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        foreach (LightInteraction interaction in other.gameObject.GetComponents<LightInteraction>())
        {
            interaction.Nighted(this.GetComponentInParent<Light>().color, this.gameObject);
            lighted.Remove(interaction);
        }
    }

    /// <summary>
    /// The beam went off or changed colour: what it lighted is nighted.
    /// </summary>
    public void LaunchNight()
    {
        foreach (LightInteraction interaction in lighted)
        {
            interaction.Nighted(this.GetComponentInParent<Light>().color, this.gameObject);
        }
        lighted.Clear();
    }
}
