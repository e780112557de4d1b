using UnityEngine;

public class LightCollider : MonoBehaviour
{
    public int priority = 1;
    /// <summary>
    /// Each physics step, every LightObject on the touched object is offered this beam's colour,
    /// emitter and priority.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        LightObject[] lightObjectList = other.gameObject.GetComponents<LightObject>();
        foreach(LightObject lightObject in lightObjectList)
        {
            lightObject.Light(this.GetComponentInParent<Light>().color, this.gameObject, priority);
        }
    }

    public void LaunchNight()
    {
    }
}
