/*
 * When fontMode is set, shows FontIdle on the button label at start and on pointer exit, and
 * FontHint while the pointer is over it; the label is the first Text found beneath the object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIButtonChangeFont : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    private Text buttonText;
    private Image buttonImage;

    public bool fontMode;

    public Font FontIdle;
    public Font FontHint;
    

    void Start()
    {

        buttonText = GetComponentInChildren<Text>();

        if (fontMode)
        {
            buttonText.font = FontIdle;
        }
    }


    public void OnPointerEnter(PointerEventData eventData)
    {

        if (fontMode)
        {
            buttonText.font = FontHint;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (fontMode)
        {
            buttonText.font = FontIdle;
        }
    }

}
