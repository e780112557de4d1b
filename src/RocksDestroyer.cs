using UnityEngine;

/// <summary>
/// Trigger volume that reacts to obstacles entering it.
/// </summary>
public class RocksDestroyer : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Obstacle"))
        {
            // The argument is the Collider, so only that component gets destroyed and the
            // GameObject stays.
            Destroy(other);
        }
    }
}
