/*
 * Nothing happens until startDestructionAnimation is called. That call hides the intact rock,
 * shows the broken version, and throws its pieces in random directions. FixedUpdate then shrinks
 * the pieces each step and destroys the whole object after destructionAnimationTime seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FallingRock : MonoBehaviour {
    public GameObject caillouCasse;
    public GameObject caillouBase;
    bool destructionStarted;
    float timerDestruction;
    public float speed = 5f;
    public float destructionAnimationTime = 2f;
    Transform[] smallRocksTransform;
    bool colliderDesactivated;

    void Start() {
        // GetComponentsInChildren includes caillouCasse's own transform first. That is why the
        // loops below start at index 1.
        smallRocksTransform = caillouCasse.GetComponentsInChildren<Transform>();
    }


    public void startDestructionAnimation() {
        caillouCasse.SetActive(true);
        print("startDestruction");
        caillouBase.SetActive(false);
        destructionStarted = true;
        for (int i = 1; i < smallRocksTransform.Length; i++) {
            // Each piece needs a Rigidbody. It gets a random unit-length velocity.
            smallRocksTransform[i].GetComponent<Rigidbody>().velocity = Random.onUnitSphere;
        }
    }

    void FixedUpdate() {
        if (destructionStarted) {
            timerDestruction += Time.deltaTime;

            for (int i = 1; i < smallRocksTransform.Length; i++) {
                // Shrinks by 5% per step. At 50 steps per second, 2 seconds is 100 steps, which
                // leaves about 0.6% of the original size.
                smallRocksTransform[i].localScale *= 0.95f;
            }
            print(timerDestruction);

            if (timerDestruction > destructionAnimationTime) {
                print("destroyed");
                Destroy(gameObject);
            }
        }
    }
}
