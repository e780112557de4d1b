/*
 * Base for objects that react to light beams. LightCollider calls Light during trigger contact.
 * Light accepts only loved colours, and only at a priority above any already accepted since the
 * last fixed update. FixedUpdate turns that into Lighted calls while the beam stays and into one
 * Nighted call after the beam stops arriving. Subclasses implement those two hooks and can tint or
 * light their renderers with the average of their loved colours.
 */
using System.Collections.Generic;
using UnityEngine;


public abstract class LightObject : MonoBehaviour
{
    public bool whiteLover = false;
    public bool cyanLover = true;
    public bool magentaLover = true;
    public bool yellowLover = true;

    protected int currentPriority = -1;
    protected LightObjectState currentLightState = LightObjectState.NOT_LIGHTED;

    protected List<Color> lovedColors = new List<Color>();
    private GameObject currentLightingEmitter;
    private Color currentLightingColor;

    protected enum LightObjectState: int
    {
        LIGHTED, HAS_JUST_BEEN_LIGHTED, NOT_LIGHTED
    }

    /// <summary>
    /// This is true only during the fixed step after the last Lighted call.
    /// </summary>
    public bool WasLighted {
        get { return this.currentLightState == LightObjectState.HAS_JUST_BEEN_LIGHTED; }
    }
    public bool IsLightedByEmetor(Color emitterColor, GameObject emitter)
    {
        if (this.currentLightState != LightObjectState.LIGHTED)
            return false;
        // The colour must match exactly. This holds only between a Light call and the next
        // FixedUpdate.
        return (this.currentLightingColor.Equals(emitterColor)) && this.currentLightingEmitter.Equals(emitter);
    }

    public void Light(Color lightingColor, GameObject lightingEmitter, int priority)
    {
        // currentPriority is reset to -1 every FixedUpdate, so the highest-priority loved beam
        // arriving in a step wins. A tie keeps the first one.
        if (this.lovedColors.Contains(lightingColor) && priority > this.currentPriority)
        {
            this.currentLightingColor = lightingColor;
            this.currentLightingEmitter = lightingEmitter;
            this.currentPriority = priority;
            this.currentLightState = LightObjectState.LIGHTED;
        }
    }

    protected abstract void Lighted(Color lightingColor, GameObject lightingEmitter, int priority);
    protected abstract void Nighted(Color lightingColor, GameObject lightingEmitter);

    /// <summary>
    /// lovedColors is filled here, so Light rejects every colour until Start has run. Overrides
    /// must call this.
    /// </summary>
    protected virtual void Start()
    {
        if (this.cyanLover) this.lovedColors.Add(Color.cyan);
        if (this.magentaLover) this.lovedColors.Add(Color.magenta);
        if (this.yellowLover) this.lovedColors.Add(Color.yellow);
        if (this.whiteLover) this.lovedColors.Add(Color.white);
    }
    /// <summary>
    /// A LIGHTED state fires Lighted and becomes HAS_JUST_BEEN_LIGHTED. If no Light call renews it
    /// before the next step, Nighted fires once and the object returns to NOT_LIGHTED.
    /// </summary>
    protected virtual void FixedUpdate()
    {
        switch (this.currentLightState)
        {
            case LightObjectState.LIGHTED:
                this.Lighted(this.currentLightingColor, this.currentLightingEmitter, this.currentPriority);
                this.currentLightState = LightObjectState.HAS_JUST_BEEN_LIGHTED;
                break;
            case LightObjectState.HAS_JUST_BEEN_LIGHTED:
                this.Nighted(this.currentLightingColor, this.currentLightingEmitter);
                this.currentLightState = LightObjectState.NOT_LIGHTED;
                break;
            default:
                break;
        }
        this.currentPriority = -1;
    }

    protected void Colorize()
    {
        Renderer[] renderers = this.GetComponentsInChildren<Renderer>();
        Color color = this.getRealColor();
        foreach (Renderer renderer in renderers)
        {
            // This adds to the current colour, so repeated calls build up.
            renderer.material.color += color;
        }
    }

    protected Color getRealColor()
    {
        Color realColor = new Color();
        foreach (Color lovedColor in this.lovedColors)
        {
            // Cyan and magenta average to (0.5, 0.5, 1, 1). An empty list returns the all-zero
            // colour, with no division.
            realColor += (1f/this.lovedColors.Count) * lovedColor;
        }
        return realColor;
    }

    protected void EmissionColorize(float intensity)
    {
        Color realColor = this.getRealColor();
        Renderer[] renderers = this.GetComponentsInChildren<Renderer>();
        foreach (Renderer renderer in renderers)
        {
            renderer.material.SetColor("_EmissionColor", intensity * realColor);
        }
    }
}
