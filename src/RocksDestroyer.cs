/*
 * Destroys any object tagged Obstacle that enters this trigger.
 */
using UnityEngine;

public class RocksDestroyer : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Obstacle"))
        {
            Destroy(other.gameObject);
        }
    }
}
