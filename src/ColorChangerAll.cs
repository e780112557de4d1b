using UnityEngine;

/// <summary>
/// Lowers the alpha of every child renderer and turns the light off.
/// </summary>
public class ColorChangerAll : MonoBehaviour
{

    //The light switched off when the color changes
    public GameObject myLight;

    public void ChangeColor()
    {
        foreach (Renderer rend in GetComponentsInChildren<Renderer>())
        {
            Color c = rend.material.color;
            // Each call takes 0.01 off the alpha of every material.
            c.a -= 0.01f;
            rend.material.color = c;
        }
        myLight.SetActive(false);
    }
}
