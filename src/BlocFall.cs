/*
 * Keeps the object parked at height 100 until the player comes within detectionRange on the
 * horizontal plane, then snaps it down to its recorded starting height.
 */
using UnityEngine;

public class BlocFall : MonoBehaviour {
    bool closeEnough;
    Transform player;
    float initialY;
    float detectionRange = 3f;


    // Start is called before the first frame update
    void Start() {
        initialY = transform.position.y;
        Vector3 newPos = new Vector3(transform.position.x, 100, transform.position.z);
        transform.position = newPos;
        player = GameObject.Find("Character").GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update() {

        closeEnough = false;
        // Height is ignored. With range 3, an offset of (2, 2) in XZ is about 2.83 away, so the
        // block drops. Nothing lifts it again, so the drop is permanent.
        Vector2 playerxz = new Vector2(player.position.x, player.position.z);
        Vector2 objectxz = new Vector2(transform.position.x, transform.position.z);

        if (Vector2.Distance(playerxz, objectxz) < detectionRange) {
            closeEnough = true;
        }
        if (closeEnough) {
            Vector3 newPos = new Vector3(transform.position.x, initialY, transform.position.z);
            transform.position = newPos;

        }
    }
}
