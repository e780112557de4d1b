/*
 * Shows, animates and hides a command hint image. alreadyActivated means the hint is on screen and
 * toBeDeactivated means it is shrinking away; ActivateHint and DesactivateHint only set these
 * flags, and Update does the animation. While shown, the image grows to full size and bobs up and
 * down. While hiding, it shrinks toward the center until it is small enough to be disabled and
 * reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintAnimScript : MonoBehaviour {

    Canvas hintCanvas;
    Image hintImage;
    public bool activatedOnStart;
    bool alreadyActivated;
    bool toBeDeactivated;

    public Sprite keyboardCommandImage;
    public Sprite joystickCommandImage;
    
    private RectTransform imageRectTransform;

    void Start () {
        hintCanvas = GetComponentInChildren<Canvas>();
        hintImage = GetComponentInChildren<Image>();
        // The sprite is chosen once here from GameControl.control.joystick, so switching input
        // later keeps the first image.
        hintImage.sprite = GameControl.control.joystick ? joystickCommandImage : keyboardCommandImage;
        imageRectTransform = hintImage.rectTransform;
        InitHint();
        toBeDeactivated = false;
        
	}

    private void Update()
    {
        if(alreadyActivated)
        {
            if(toBeDeactivated) // on fait disparaitre l'image
            {
                imageRectTransform.localScale = Vector3.Lerp(imageRectTransform.localScale, Vector3.zero, 10 * Time.deltaTime);
                imageRectTransform.localPosition = Vector3.Lerp(imageRectTransform.localPosition, Vector3.zero, 10 * Time.deltaTime);
                // The lerp never reaches zero, so the hint is hidden and its scale and position
                // are reset once scale x falls to 0.01.
                if(imageRectTransform.localScale.x <= 0.01f)
                {
                    hintImage.enabled = false;
                    hintCanvas.enabled = false;
                    imageRectTransform.localScale = Vector3.one;
                    imageRectTransform.localPosition = Vector3.zero;
                    alreadyActivated = false;
                    toBeDeactivated = false;
                }
                    
            }
            else // on fait bouger l'image de haut en bas
            {
                imageRectTransform.localScale = Vector3.Lerp(imageRectTransform.localScale, Vector3.one, 10 * Time.deltaTime);
                // The target height 2cos(2t) - 0.5 runs from -2.5 to 1.5. At frame times of 0.01 s
                // or more the factor 100*deltaTime clamps to 1, so the image sits exactly on that
                // curve.
                imageRectTransform.localPosition = Vector3.Lerp(imageRectTransform.localPosition, Vector3.up * (2 * Mathf.Cos(2 * Time.time) - 0.5f), 100 * Time.deltaTime);
            }
        }
    }

    public void ActivateHint()
    {
        if (alreadyActivated == false)
        {
            // Starting at scale zero makes Update grow the image in; a hint already shown, or
            // still shrinking, is left alone.
            imageRectTransform.localScale = Vector3.zero;
            hintCanvas.enabled = true;
            hintImage.enabled = true;
            alreadyActivated = true;
        }
    }

    private void InitHint ()
    {
        alreadyActivated = activatedOnStart;

        // désactivation de l'image si on doit pas la montrer
        hintImage.enabled = activatedOnStart;

        // désactivation du canvas si on doit pas le montrer
        hintCanvas.enabled = activatedOnStart;

        // réinitialisation de la taille de l'image
        imageRectTransform.localScale = Vector3.one;

        // réinitialisation de la position de l'image
        imageRectTransform.localPosition = Vector3.zero;

    }

    public void DesactivateHint()
    {
        if(alreadyActivated)
        {
            toBeDeactivated = true;
        }
    }
}
