using UnityEngine;

public class CursorManager : MonoBehaviour {

	public GameObject cam;

	TriangleVisualiser lastTriangle;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// RaycastAll returns every hit tile, so the last tile with a TriangleVisualiser in the
		// array becomes lastTriangle.
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit[] hits = Physics.RaycastAll (ray);

		if (System.Array.Exists(hits, hit => hit.transform.GetComponent<TriangleVisualiser>()))
		{
			for (int i = 0; i < hits.Length; i++)
			{
				RaycastHit hit = hits [i];
				TriangleVisualiser triangle = hit.transform.GetComponent<TriangleVisualiser> ();
				if (triangle) {

					// A click loads the tile's scene; the highlight path below is skipped for that
					// frame.
					if(Input.GetMouseButtonDown(0))
						triangle.clicState ();
					else {

						// The previous tile is reverted before highlighting, so hovering the same
						// tile reverts then re-highlights it every frame.
						if(lastTriangle)
						{
							lastTriangle.revertState ();
							lastTriangle = null;
						}

						triangle.cursorOnState ();

					}

					lastTriangle = triangle;

				}
			}
		}
		else 
		{
			// With no tile under the cursor the last highlighted tile returns to its stored state.
			if(lastTriangle)
				lastTriangle.revertState ();

			lastTriangle = null;
		}
	}
}
