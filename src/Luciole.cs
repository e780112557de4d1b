/*
 * A collectible firefly. Its lights, on this object and its children, are colored from colorName,
 * which accepts a one-letter or full name; any other value gives white. Interacting with it
 * destroys it.
 */
using UnityEngine;

public class Luciole : BasicInteraction
{
    public string colorName;
    private Light[] lightCones;

    protected override void Start()
    {
        base.Start();
        lightCones = GetComponentsInChildren<Light>();
        foreach(Light l in lightCones)
        {
            if(colorName == "c" || colorName == "Cyan")
            {
                l.color = Color.cyan;                    
            }
            else if(colorName == "m" || colorName == "Magenta")
            {
                l.color = Color.magenta;
            }
            else if (colorName == "y" || colorName == "Yellow")
            {
                l.color = Color.yellow;
            }
            else
            {
                l.color = Color.white;
            }
        }

	}

    protected override void Interact() {
        Destroy(gameObject);
    }
}
