/*
 * When lit, sets every Light colour and emission colour on this object and its descendants to the
 * beam's colour. Nighted is empty, so the colour stays after the beam leaves.
 */
using UnityEngine;

public class AnimationCheckpoint : LightObject
{
    protected override void Lighted(Color color, GameObject emetor, int prirority)
    {
        Transform[] transformList = this.GetComponentsInChildren<Transform>();
        foreach (Transform tr in transformList)
        {
            // Any transform without a Light or a Renderer throws inside this block and is skipped.
            try
            {
                Light light = tr.GetComponent<Light>();
                Renderer ren = tr.GetComponent<Renderer>();
                light.color = color;
                Material mat = ren.material;
                mat.SetColor("_EmissionColor", color);
                ren.material = mat;
                
            }
            catch { }
        }

    }

    protected override void Nighted(Color color, GameObject emetor)
    {
    }
}
