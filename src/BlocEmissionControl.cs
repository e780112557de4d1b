/*
 * Tints a block's emission with the color of each light that reaches it; Nighted does nothing, so
 * the block keeps the last color it received.
 */
using UnityEngine;

public class BlocEmissionControl : LightObject
{
    protected MeshRenderer blocrenderer;
    protected Material material;

    protected override void Start()
    {
        base.Start();
        blocrenderer = GetComponent<MeshRenderer>();
        material = blocrenderer.material;
    }

    protected override void Lighted(Color color, GameObject emetor, int priority)
    {
        material.SetColor("_EmissionColor", color);
    }

    protected override void Nighted(Color color, GameObject emetor) {}
}
