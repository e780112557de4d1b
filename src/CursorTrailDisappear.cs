using UnityEngine;

public class CursorTrailDisappear : MonoBehaviour {
	Renderer rend;
	public float timelive=1f;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The object is destroyed once timelive drops below zero, about one second by default.
		timelive -= Time.deltaTime;
		if (timelive < 0)
			Destroy (this.gameObject);
		rend = GetComponent<Renderer>();
		Color c = rend.material.color;
		// Alpha and scale shrink by 5% per frame, so fading depends on frame rate, not on
		// timelive.
		c.a = 0.95f * c.a;
		rend.material.color = c;
		transform.localScale = 0.95f * transform.localScale;
	}
}
