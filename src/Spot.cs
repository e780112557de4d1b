/*
 * A BasicInteraction that colours its child lights, and the emission of every child renderer
 * material, from colorName. "c" or "Cyan" gives cyan, "m" or "Magenta" magenta, "y" or "Yellow"
 * yellow, and anything else white. Its own Interact does nothing.
 */
using UnityEngine;

public class Spot : BasicInteraction
{
    private Light[] lightCones;
    public string colorName = "c";

    protected override void Start()
    {
        base.Start();
        lightCones = GetComponentsInChildren<Light>();
        foreach (Light lite in lightCones)
        {
            if (colorName == "c" || colorName == "Cyan")
                lite.color = Color.cyan;
            else if (colorName == "m" || colorName == "Magenta")
                lite.color = Color.magenta;
            else if (colorName == "y" || colorName == "Yellow")
                lite.color = Color.yellow;
            else
                lite.color = Color.white;
        }
        SetEmissionColor();
    }

    /// <summary>
    /// Uses the same mapping as Start; the default "c" gives cyan.
    /// </summary>
    public Color GetSpotColor()
    {
        if (colorName == "c" || colorName == "Cyan")
            return Color.cyan;
        else if (colorName == "m" || colorName == "Magenta")
            return Color.magenta;
        else if (colorName == "y" || colorName == "Yellow")
            return Color.yellow;
        else
            return Color.white;
    }

    protected void SetEmissionColor()
    {
        Renderer[] rends = GetComponentsInChildren<Renderer>();
        foreach (Renderer rend in rends)
            rend.material.SetColor("_EmissionColor", GetSpotColor());
    }

    protected override void Interact()
    {
        return;
    }
}
