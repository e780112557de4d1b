/*
 * When an object tagged PlayerGroup enters the trigger, its IPlayerMessageTarget handlers receive
 * YouAreDead with this object's name.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class KillPlayerContact : MonoBehaviour {
    void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag("PlayerGroup")) {
            ExecuteEvents.Execute<IPlayerMessageTarget>(other.gameObject, null, (x, y) => x.YouAreDead(name));
        }

    }
}
