using UnityEngine;

/// <summary>
/// Keeps this object on the player's position every frame.
/// </summary>
public class CameraPlaneControl : MonoBehaviour
{
    GameObject player;
    public string playerName = "PlayerGroup";

    // Start is called before the first frame update
    void Start()
    {
        // Needs an object named by playerName to exist when Start runs.
        player = GameObject.Find(playerName);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = player.transform.position;
    }
}
