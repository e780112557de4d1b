using UnityEngine;

public class Rope : MonoBehaviour {

	public Rigidbody2D hook;

	public GameObject linkPrefab;

	public Weight weigth;

	public int links = 7;

	void Start () {
	
		GenerateRope();
	
	}

	/// <summary>
	/// Chains the links hook to end. With links at 0 no link is made and the weight is never
	/// connected.
	/// </summary>
	void GenerateRope()
	{
		/* We're going to need a reference both to the previous rigidbody AND to the next link's gameobject. At first, the previous rigidbody is the hook's rigidbody */
		Rigidbody2D previousRB = hook;
		
		for (int i = 0; i < links; i++)
		{
			/* Instantiate our link prefab as a child of this gameobject */
			GameObject link = Instantiate(linkPrefab, transform);
			
			/* Get a reference to its HingeJoint2D */
			HingeJoint2D joint = link.GetComponent<HingeJoint2D>();
			
			/* Set its connected body to the previous in chain */
			joint.connectedBody = previousRB;
			
			/* If this is not the last one yet, update previousRB */
			if (i < links - 1)
			{
				// Each new link hinges on the one made just before it.
				previousRB = link.GetComponent<Rigidbody2D>();
			}
			else
			{
				/* Otherwise we're done, we can create the weight */
				weigth.ConnectRopeEnd(link.GetComponent<Rigidbody2D>());
			}
		}
	}

}
