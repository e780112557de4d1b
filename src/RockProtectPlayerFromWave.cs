/*
 * Marks the player as protected from the boss wave while it stays inside this rock's sphere
 * trigger, and clears the mark on exit. Each frame the collider centre is recomputed from the
 * rock's position.
 */
using UnityEngine;

public class RockProtectPlayerFromWave : MonoBehaviour
{
    SphereCollider sphereCollider;
    float distance;

    // Start is called before the first frame update
    void Start()
    {
        sphereCollider = (SphereCollider)gameObject.GetComponent("SphereCollider");
        distance = Vector3.Distance(gameObject.transform.position, new Vector3(0.0f, 0.0f, 0.0f));
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(gameObject.transform.position, new Vector3(0.0f, 0.0f, 0.0f));
        // The centre becomes a vector of length 0.01 along the rock's direction from the world
        // origin; e.g. position (30, 0, 40), distance 50, gives (0.006, 0, 0.008).
        sphereCollider.center = gameObject.transform.position * (0.01f /distance);

        // GetComponentInChildren checks the object itself first, so this resets the object's own
        // rotation to identity every frame.
        gameObject.GetComponentInChildren<Transform>().rotation = new Quaternion (0.0f, 0.0f, 0.0f, 1);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Ground"))
        {
            distance = Vector3.Distance(gameObject.transform.position, new Vector3(0.0f, 0.0f, 0.0f));
            gameObject.GetComponentInChildren<MeshRenderer>().enabled = true;
            // On ground contact the mesh is shown and shifted by the parent's position divided by
            // distance; parent at (30, 0, 40) with distance 50 adds (0.6, 0, 0.8).
            gameObject.GetComponentInChildren<Transform>().position += gameObject.transform.parent.gameObject.transform.position * (1/distance);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("PlayerGroup"))
        {
            GameObject bossGameObject = GameObject.FindGameObjectWithTag("Boss");
            BossWaveGenerator bwg = bossGameObject.GetComponentInChildren<BossWaveGenerator>();
            bwg.ProtectPlayer();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("PlayerGroup"))
        {
            GameObject bossGameObject = GameObject.FindGameObjectWithTag("Boss");
            BossWaveGenerator bwg = bossGameObject.GetComponentInChildren<BossWaveGenerator>();
            bwg.UnProtectPlayer();
        }
    }
}
