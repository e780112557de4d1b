/*
 * Fades all child renderers in and out through one material float clamped to 0..1 and stepped by
 * appearanceRate each fixed update. While lit it also gives each material the direction toward the
 * light's emitter. Start saves the inspector rate as baseRate and zeroes the rate and every
 * material value. Lighted at or above lightThreshold restores a positive rate and re-enables the
 * renderers, and weaker light goes to Nighted, which fades out or freezes the value.
 */
using UnityEngine;

public class AppearanceAnimationDirectionnal : LightObject
{

    protected Renderer[] allRenderer;
    public int lightThreshold;
    public bool isDesactivateWhenLighted;
    Vector3 directionLight;
    public bool isVisibleWhenNighted = true;
    protected float baseRate;
    public float appearanceRate = 1f;

    // Start is called before the first frame update

    protected override void Start()
    {
        base.Start();
        allRenderer = gameObject.GetComponentsInChildren<Renderer>();
        baseRate = appearanceRate;
        appearanceRate = 0;
        // for moving onto default value
        foreach (Renderer rend in allRenderer)
        {
            rend.material.SetFloat("Vector1_50FB30C2", 0);
        }
    }

    protected override void Lighted(Color color, GameObject emetor, int priority)
    {

        if (priority >= lightThreshold)
        {
            
            appearanceRate = baseRate;
            // Unit vector from this object toward the emitter. It is passed as a Vector4 whose w
            // is 0.
            directionLight = -(this.transform.position - emetor.transform.position).normalized;
            foreach (Renderer rend in allRenderer)
            {
                rend.enabled = true;
                rend.material.SetVector("Vector3_DCCF449", new Vector4(directionLight.x, directionLight.y, directionLight.z));
            }
            appearanceRate = Mathf.Abs(appearanceRate);
            Renderer rend0 = allRenderer[0];
            if (isDesactivateWhenLighted && rend0.material.GetFloat("Vector1_50FB30C2") == 1)
            {
                gameObject.layer = 0;
            }
        }
        else {
            Nighted(color, emetor);
        }


    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        foreach (Renderer rend in allRenderer)
        {
            var temp = rend.material.GetFloat("Vector1_50FB30C2");
            // Example: rate 1 with a 0.02 s step gives 50 steps from hidden to fully shown;
            // clamping keeps the value exactly at 0 or 1 at the ends.
            temp = Mathf.Max(Mathf.Min(temp + appearanceRate * Time.deltaTime, 1f), 0f);
            rend.material.SetFloat("Vector1_50FB30C2", temp);

        }
    }

    protected override void Nighted(Color color, GameObject emetor)
    {
        if (!isVisibleWhenNighted)
        {
            // Right after Start the rate is 0, so negating it still gives 0, and no fade-out
            // occurs until the object has been lit.
            appearanceRate = -Mathf.Abs(appearanceRate);
        }
        else
        {
            appearanceRate = 0;
        }
    }
}
