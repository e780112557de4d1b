/*
 * Swaps a button between two GameObjects. Pointer enter shows the highlighted one. Pointer exit or
 * BackToNormalState restores the normal one. Selection only logs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UiButtonImageAnimator : MonoBehaviour , ISelectHandler , IPointerEnterHandler , IPointerExitHandler {
	public GameObject normalButton;
	public GameObject HighlightedButton;
	public void OnPointerEnter(PointerEventData eventData)
	{
		normalButton.SetActive (false);
		HighlightedButton.SetActive (true);
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		normalButton.SetActive (true);
		HighlightedButton.SetActive (false);
	}

	/// <summary>
	/// Same effect as OnPointerExit, but callable without a pointer event.
	/// </summary>
	public void BackToNormalState()
	{
		normalButton.SetActive (true);
		HighlightedButton.SetActive (false);
	}

	public void OnSelect(BaseEventData eventData)
	{
		Debug.Log("<color=red>Event:</color> Completed selection.");
	}
}
