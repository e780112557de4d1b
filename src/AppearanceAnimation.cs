/*
 * Fades all child renderers in and out by stepping one material float between 0 and 1 on every
 * fixed update. Start keeps the inspector rate as baseRate and zeroes both the rate and each
 * material's value, so nothing shows until Lighted at or above lightThreshold restores a positive
 * rate. Weaker light goes to Nighted, which either makes the rate negative to fade out or sets it
 * to 0 to hold the current value.
 */
using UnityEngine;

public class AppearanceAnimation : LightObject
{

    protected Renderer[] allRenderer;
    public int lightThreshold;
    public bool isDesactivateWhenLighted;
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
            foreach (Renderer rend in allRenderer)
            {
                rend.enabled = true;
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
            // Example: rate 1 with a 0.02 s step adds 0.02 per step, so a full fade takes 50
            // steps. The clamp makes the value land exactly on 1 or 0, which the == 1 check in
            // Lighted depends on.
            temp = Mathf.Max(Mathf.Min(temp + appearanceRate * Time.deltaTime, 1f),0f);
            rend.material.SetFloat("Vector1_50FB30C2", temp);

        }
    }

    protected override void Nighted(Color color, GameObject emetor)
    {
        if (!isVisibleWhenNighted)
        {
            // Right after Start the rate is 0, so this stays 0, and no fade-out can happen until
            // the object has been lit once.
            appearanceRate = -Mathf.Abs(appearanceRate);
        }
        else
        {
            appearanceRate = 0;
        }
    }
}
