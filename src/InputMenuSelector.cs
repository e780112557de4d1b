/*
 * Gives focus to selectedObject on the first non-zero vertical input, once per enable; OnDisable
 * clears the flag so reopening the menu selects it again. Submit is logged each frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputMenuSelector : MonoBehaviour {

    public EventSystem eventSystem;
    public GameObject selectedObject;

    private bool buttonSelected;

    void Start ()
    {
	
	}

    // Update is called once per frame
    void Update()
    {
        var vAxis = Input.GetAxisRaw("Vertical");

        if (vAxis != 0 && !buttonSelected)
        {
            eventSystem.SetSelectedGameObject(selectedObject);
            buttonSelected = true;
        }

        Debug.Log(Input.GetAxis("Submit"));

    }

    void OnDisable()
    {
        buttonSelected = false;
    }

}
