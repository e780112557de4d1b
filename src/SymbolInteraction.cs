/*
 * A symbol that picks cyan, magenta or yellow at start. When interacted with, it lights itself in
 * that colour and reports its index, set by PorteCles, to the door's LightSymbol.
 */
using System.Collections.Generic;
using UnityEngine;

public class SymbolInteraction : BasicInteraction
{
    private int number;
    public GameObject porte;
    private Color col;
    List<Color> colsAvaible = new List<Color>();
    // Start is called before the first frame update
    override protected void Start()
    {
        base.Start();
        colsAvaible.Add(Color.cyan);
        colsAvaible.Add(Color.magenta);
        colsAvaible.Add(Color.yellow);
        col = colsAvaible[Random.Range(0,colsAvaible.Count)];

    }

    public void SetNumber(int number)
    {
        this.number = number;
    }

    override protected void Interact()
    {
        // porte must carry a PorteCles component.
        porte.GetComponent<PorteCles>().LightSymbol(number, col);
        foreach (var rend in GetComponentsInChildren<Renderer>())
        {
            rend.material.SetColor("_EmissionColor", col);
        }
    }
}
