/*
 * Melts the cube from whichever horizontal sides are lit. Lighted records the flat direction
 * toward the emitter and switches lighting on. FixedUpdate adds exposure per side and drains
 * lifeRemaining. Fade then shrinks and shifts the cube and lowers its alpha. A Lighted call that
 * arrives after lifeRemaining has gone negative marks the cube dead, and it then shrinks away and
 * is destroyed.
 */
using UnityEngine;

public class CubeMelting : MonoBehaviour, LightInteraction {
    public float lifeTime;
    private float lifeRemaining;
    Renderer rend;
    Vector3 directionLightVect;
    Vector3 localTransform;
    Vector3 localScale;

    /// <summary>
    /// Exposure per side: slots 0 and 1 are for a light toward +x and toward -x (x of 0 counts as
    /// -x), and slots 2 and 3 are the same for z.
    /// </summary>
    float[] insolation = new float[4];
    public int lightTreshold = 1;

    bool isLighted;
    bool dead;

    // Start is called before the first frame update
    void Start() {
        localTransform = transform.position;
        lifeRemaining = lifeTime;
        rend = GetComponent<Renderer>();
        localScale = transform.localScale;
    }

    void Fade() {
        Color c = rend.material.color;
        // The fraction of life left becomes the alpha. With lifeTime 10 and 4 left, alpha is 0.4.
        // It goes negative once life runs out.
        c.a = 1f * lifeRemaining / lifeTime;
        rend.material.color = c;

        // Example with lifeTime 10, width 2, and 5 units of +x exposure: the width becomes 2 -
        // 2*5/10 = 1, and the position shifts by -0.5. The -x face stays put while the +x face
        // recedes by 1. Exposure on both sides cancels the shift and melts both faces.
        transform.localScale = localScale - new Vector3((localScale.x * (insolation[0] + insolation[1]) / lifeTime), 0, ((localScale.z * (insolation[2] + insolation[3]) / lifeTime)));
        transform.position = localTransform - 0.5f * new Vector3(localScale.x * (insolation[0] - insolation[1]) / lifeTime, 0, localScale.z * (insolation[2] - insolation[3]) / lifeTime);
    }

    void FixedUpdate() {
        if (isLighted) {
            if (directionLightVect.x > 0) {
                insolation[0] += Mathf.Abs(Time.deltaTime * directionLightVect.x);
            } else {
                insolation[1] += Mathf.Abs(Time.deltaTime * directionLightVect.x);
            }

            if (directionLightVect.z > 0) {
                insolation[2] += Mathf.Abs(Time.deltaTime * directionLightVect.z);
            } else {
                insolation[3] += Mathf.Abs(Time.deltaTime * directionLightVect.z);
            }

            lifeRemaining -= Time.deltaTime;

            if (!dead) {
                Fade();
            }

        }

        // Dead cubes lose 10% of their scale every fixed step until the scale magnitude drops
        // under 0.05, and then the GameObject is destroyed.
        if (dead) {
            if (transform.localScale.magnitude < 0.05f) {
                Destroy(gameObject);
            }
            transform.localScale = 0.9f * transform.localScale;

        }
    }


    public void Lighted(Color color, GameObject emetor, int priority) {
        if (priority >= lightTreshold) {
            directionLightVect = emetor.transform.position - transform.position;
            directionLightVect = new Vector3(directionLightVect.x, 0, directionLightVect.z).normalized;
            isLighted = true;
            // Death is decided only here, so it needs a fresh Lighted call after the life has run
            // out.
            if (lifeRemaining < 0) {
                dead = true;
            }
        } else {
            Nighted(color, emetor);
        }
    }

    public void Nighted(Color color, GameObject emetor) {

        isLighted = false;

    }
}
