/*
 * Runs one emitted cube's life. Init must come first, because it caches the Renderer and
 * Rigidbody, records the start position and scales the cube. LaunchPreExplosion shows the cube
 * and, unless it is already released, oscillates it along its direction around the start point;
 * EndPreExplosion puts it back and hides it. LaunchRelease hands motion to the Rigidbody, and
 * FixedUpdate then shrinks the cube to nothing over lifeTime and destroys it.
 */
using UnityEngine;

public class CubeMoving : MonoBehaviour
{
    /// <summary>
    /// direction=direction actuelle du cube
    /// scaling=ratio de scaling du cube
    /// rb=composant de mouvement du cube
    /// </summary>
    private Vector3 direction;
    private Vector3 initialPos;
    private float scaling;

    private Rigidbody rb;

    private Renderer rend;

    private float lifeTime;
    private float lifeRemaining;

    private float periodFloat;
    private float timing;
    private float randomu;

    private bool randomRotation = false;

    bool dying = false;
    bool preExplode = false;

    public void Init(Vector3 Sdirection, float scaling, float lifeTime, bool randomRotation= false)
    {
        rend = gameObject.GetComponent<Renderer>();
        rb = GetComponent<Rigidbody>();
        direction = Sdirection;
        this.scaling = scaling;
        this.lifeTime = lifeTime;
        lifeRemaining = lifeTime;
        this.randomRotation = randomRotation;
        this.randomu = Random.value;

        this.initialPos = this.transform.position;
        this.transform.localScale = this.transform.localScale * scaling;
    }

    public void EndPreExplosion()
    {
        preExplode = false;
        this.transform.position = this.initialPos;
        rend.enabled = false;
    }

    public void ColorCube(Color c)
    {
        rend.material.SetColor("_EmissionColor", c);
    }

    public void LaunchRelease()
    {
        preExplode = false;
        rb.velocity = direction;
        if (randomRotation)
        {
            rb.angularVelocity = Random.insideUnitSphere;
        }
        dying = true;

    }

    public void LaunchPreExplosion(float periodFloat)
    {
        rend.enabled = true;
        if (!dying)
        {
            this.periodFloat = periodFloat;
            preExplode = true;
        }
    }

    void FixedUpdate()
    {
        timing += Time.deltaTime;
        if (preExplode)
        {
            // The offset amplitude is 0.2 × randomu × the direction's length, with a period of
            // 2/periodFloat seconds. randomu also shifts the phase, so the cubes do not move in
            // step.
            this.transform.position = initialPos + direction * randomu * 0.2f * Mathf.Sin((timing+randomu) * Mathf.PI * periodFloat);
        }
        if (dying)
        {
            lifeRemaining -= Time.deltaTime;
            if (lifeRemaining>0f)
            {
                // Scale falls linearly from scaling to 0. With scaling 0.5 and lifeTime 2, one
                // second after release it is 0.5 × 1/2 = 0.25 on each axis. This overwrites the
                // scale Init set rather than multiplying it.
                this.transform.localScale = new Vector3(1, 1, 1) * scaling*lifeRemaining / lifeTime ;
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
    }
}
