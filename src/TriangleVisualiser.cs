/*
 * Drives the look of one level tile and its TextMesh label, and loads its scene on click. The
 * finished, not-finished and current methods set colour and font and store the state;
 * finishedState stores the world colour too. This lets revertState repaint that look after the
 * hover highlight that CursorManager applies through cursorOnState. A tile whose sceneToLoad stays
 * -1 ignores hover and click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TriangleVisualiser : MonoBehaviour
{
    public Material baseMat;
    public Material clickedMat;

    public Font naviFont;
    public Font baseFont;

    Renderer rend;

    Color ownColor;

    private enum States
    {
        Finished =  0,
        NotFinished = 1,
        Current = 2,
    };

    States ownState;

    public int sceneToLoad  = -1;


    public void cursorOnState()
    {
        if (sceneToLoad > -1)
        {

            GetComponentInChildren<TextMesh>().color = Color.white;
            GetComponentInChildren<TextMesh>().font = naviFont;
            // _EmissionColor is set along with _Color so the emission matches the tint.
            rend.material.SetColor("_Color", Color.white);
            rend.material.SetColor("_EmissionColor", Color.white);
        }
    }

    public void clicState()
    {
        if (sceneToLoad > -1)
        {
            SceneManager.LoadScene(sceneToLoad);
        }
    }

    public void revertState()
    {
        
        // A tile never given a state reverts as Finished, the enum's zero default, with ownColor
        // at its default value.
        switch (ownState)
        {
            case States.Finished:
                finishedState(ownColor);
                break;

            case States.NotFinished:
                notFinishedState();
                break;

            case States.Current:
                currentState();
                break;

            default:
                break;

        }
    }


        

    public void finishedState(Color worldColor)
    {
        ownState = States.Finished;
        ownColor = worldColor;

        GetComponentInChildren<TextMesh>().color = Color.white;
        GetComponentInChildren<TextMesh>().font = baseFont;
        rend.material.SetColor("_Color", worldColor);
        rend.material.SetColor("_EmissionColor", worldColor);
    }

    public void notFinishedState()
    {
        ownState = States.NotFinished;

        GetComponentInChildren<TextMesh>().color = Color.grey;
        GetComponentInChildren<TextMesh>().font = baseFont;
        rend.material.SetColor("_Color", Color.grey);
        rend.material.SetColor("_EmissionColor", Color.grey);
    }

    public void currentState()
    {
        ownState = States.Current;

        GetComponentInChildren<TextMesh>().color = Color.white;
        GetComponentInChildren<TextMesh>().font = baseFont;
        rend.material.SetColor("_Color", Color.white);
        rend.material.SetColor("_EmissionColor", Color.white);
    }


    void Awake()
    {
        // The renderer is taken in Awake so the state methods work when other scripts call them
        // before this object's Start.
        rend = GetComponent<Renderer>();
    }

    void FixedUpdate()
    {

    }
}
