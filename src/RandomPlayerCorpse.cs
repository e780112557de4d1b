/*
 * Scatters count groups of every corpse part around this object, each group at a random offset
 * within distance and each part with its own random rotation.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomPlayerCorpse : MonoBehaviour
{

    public List<GameObject> corpsePart;
    public float distance=3.0f;
    public int count = 5;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < count; i++)
        {
            // One offset per round is shared by every part, so the parts of a round spawn at the
            // same point.
            var v = distance * Random.insideUnitSphere;
            foreach(GameObject part in corpsePart)
            {
                Instantiate(part, this.transform.position + v, Random.rotation);
            }

        }
    }
}
