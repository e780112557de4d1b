/*
 * Writes bubbleText into this object's TextMesh once at start.
 */
using UnityEngine;

public class InteractBubble : MonoBehaviour
{
    TextMesh text;

    public string bubbleText = "\"E\" pour intéragir.";

    void Start()
    {
        text = GetComponent<TextMesh>();
        text.text = bubbleText;

	}

    void Update()
    {
		
	}
}
