using UnityEngine;

/// <summary>
/// Spawns a rock 30 units above the player, with up to 5 units of random offset, each time Fire2 is
/// pressed.
/// </summary>
public class CreateFallingRocks : MonoBehaviour
{
    public GameObject cailloux;
    public GameObject Joueur;

    private void Update()
    {
    // Create a rock above the player when Fire2 is pressed
    if (Input.GetButtonDown("Fire2"))
        {
            Instantiate(cailloux, Joueur.transform.position + new Vector3(0, 30, 0) + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f,5f)), transform.rotation);
        }
    }
}
