/*
 * Moves an object toward a target with a spiralling approach, then switches for good to circling
 * in the horizontal plane once it is within sensibility of the target. After SetDeath(true) it
 * also shrinks while circling until it is destroyed. Callers set the target and colour, and can
 * poll GetArrived to learn whether the circling has begun.
 */
using UnityEngine;

public class AnimationDragonTargetPos : MonoBehaviour
{
    public float vit = 3f;
    public float sensibility = 0.5f;
    float timing = 0f;
    float timerCircle = 0f;
    Vector3 targetPosition = new Vector3(0f, 0f, 0f);
    public float rayon = 1f;
    public float speedCircling = 2f;
    public float radiusCircle = 0.8f;

    Vector3 randomVect;
    bool arrived = false;

    bool isDead = false;

    Renderer rend;

    public void SetTargetPosition(Vector3 target)
    {
        // The stored target is shifted by a fixed offset. With radiusCircle 0.8 the shift is
        // (-0.9, 0, -1.0).
        targetPosition = target + new Vector3(radiusCircle / 2 - 1.3f, 0f,-(radiusCircle / 2 + 0.6f));
    }

    public void SetColor(Color col)
    {
        rend.material.SetColor("_EmissionColor", col);
    }

    public void Start()
    {
        rend = GetComponent<Renderer>();
        randomVect = Random.insideUnitSphere;
    }

    Vector3 FonctionPos()
    {
        // Same velocity as the dragon's approach: a wobble of radius rayon turning every 0.5 s,
        // plus 2 units per second toward the target, plus a fixed random drift.
        timing -= Time.deltaTime * 2;
        Vector3 Forward = -(targetPosition - transform.position).normalized;
        Vector3 Left = new Vector3(1, 0, 0);
        Vector3 Up = new Vector3(0, 1, 0);
        Vector3.OrthoNormalize(ref Forward, ref Left, ref Up);
        return rayon * Mathf.Cos(2 * Mathf.PI * timing) * Left + rayon * Mathf.Sin(2 * Mathf.PI * timing) * Up - (2 * Forward + randomVect);
    }

    Vector3 FonctionPosCircle()
    {
        timerCircle += Time.deltaTime;
        // This returns a velocity, not a position. Multiplied by vit, its length is 0.8 × 3 = 2.4
        // units per second, turning at 2 rad/s, so the path is a circle of radius 1.2 that takes
        // about π seconds per turn.
        return radiusCircle * new Vector3(Mathf.Cos(speedCircling * timerCircle), 0f, Mathf.Sin(speedCircling * timerCircle));
    }

    private void FixedUpdate()
    {
        if ((targetPosition - transform.position).magnitude<sensibility)
        {
            // Nothing clears arrived, so the object keeps circling even if the target moves away.
            arrived = true;
        }
        if (arrived)
        {
            transform.position = transform.position + vit * Time.deltaTime * FonctionPosCircle();
            if (isDead)
                AnimationToDeath();
        }
        else
        {
            transform.position = transform.position + vit * Time.deltaTime * FonctionPos();
        }
    }

    void AnimationToDeath()
    {
        // Shrinks by 5% per physics step, independent of the timestep. A unit scale (magnitude
        // about 1.73) falls below 0.01 after 101 steps.
        transform.localScale = transform.localScale * 0.95f;
        if(transform.localScale.magnitude < 0.01f)
            Destroy(gameObject);
    }

    public bool GetArrived()
    {
        return arrived;
    }

    public void SetDeath(bool launchDeath)
    {
        isDead = launchDeath;
    }

}
