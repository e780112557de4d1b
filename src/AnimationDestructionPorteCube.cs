/*
 * Moves a piece in a straight line away from its start for half a second after launchCubeDirection
 * is called. It then shrinks the piece by 10% on each physics step until it is destroyed.
 */
using UnityEngine;

public class AnimationDestructionPorteCube : MonoBehaviour
{

    bool launched;
    float timer;

    public float speed =5;

    Vector3 originalPos;
    Vector3 direction;

    float timeToGo = 0.5f;
    bool disapear;

    private void Start()
    {
        originalPos = transform.position;    
    }

    public void launchCubeDirection(Vector3 direction)
    {
        this.direction = direction;

        launched = true;

    }

    void FixedUpdate()
    {
        if (launched)
        {
            timer += Time.deltaTime;

            // The position is recomputed from the start point, not accumulated; e.g. speed 5 and
            // direction (1,0,0) give an offset of 2.5 units at 0.5 s.
            transform.position = originalPos + speed * timer * direction;
            if (timer > timeToGo)
            {
                launched = false;
                disapear = true;
            }
        
        }

        if (disapear)
        {
            transform.localScale *= 0.9f;

            // A (1,1,1) scale has magnitude about 1.73, so it needs about 49 steps at 0.9 to fall
            // below 0.01.
            if (transform.localScale.magnitude < 0.01f)
            {
                Destroy(gameObject);
            }
        }
    }
}
