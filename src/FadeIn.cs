/*
 * Fades an image to transparent and then destroys its own object.
 */
using UnityEngine;
using UnityEngine.UI;


public class FadeIn : MonoBehaviour
{
    public Image image;
    private float timer;

	private void Start ()
    {
        timer = 0;
	}
	
	private void Update ()
    {
        timer += Time.deltaTime;
        image.color = Color.Lerp(image.color, Color.clear, 3*Time.deltaTime);
        // The lerp only approaches clear, so the 3-second timer is what ends the fade.
        if(image.color == Color.clear || timer >= 3)
        {
            Destroy(gameObject);
        }
    }
}
