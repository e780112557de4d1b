/*
 * Sets the cursor image once at start, then every frame spawns a copy of traine ten units along
 * the mouse ray.
 */
using UnityEngine;

public class CursorChanger : MonoBehaviour {

	public GameObject traine;
	public Texture2D cursorTexture;
	private CursorMode cursorMode = CursorMode.Auto;
	public Vector2 offset = Vector2.zero;

	void Start () {
		Cursor.SetCursor (cursorTexture, offset, cursorMode);
	}
	
	void Update () {
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		Vector3 point = ray.GetPoint (10);
		Instantiate (traine, point, Quaternion.identity);
	}


}
