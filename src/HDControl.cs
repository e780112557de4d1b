/*
 * Turns the PostProcessingBehaviour on this object on or off to match the shared
 * GameControl.control.hd setting, once at start and again whenever hdToogle is raised.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

public class HDControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if(GameControl.control.hd)
        {
            gameObject.GetComponent<PostProcessingBehaviour>().enabled = true;
        }
        else
        {
            gameObject.GetComponent<PostProcessingBehaviour>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GameControl.control.hdToogle)
        {
            if (GameControl.control.hd)
            {
                // Clearing hdToogle makes each request apply once, so the component is not set
                // again every frame.
                GameControl.control.hdToogle = false;
                gameObject.GetComponent<PostProcessingBehaviour>().enabled = true;
            }
            else
            {
                GameControl.control.hdToogle = false;
                gameObject.GetComponent<PostProcessingBehaviour>().enabled = false;
            }
        }
    }
}
