/*
 * Spins the object about Z from the rotation captured in animate, adding speedAnimation degrees
 * each fixed step and stopping once the total reaches 180. With speed 7 it stops after 26 steps at
 * 182°, as the total is not clamped.
 */
using UnityEngine;

public class MenuAnimationController : MonoBehaviour {
    private bool animationRunning = false;
    public bool animationEnded = false;
    private float compteur;
    private Vector3 baseRotation;


    public float speedAnimation = 1;

    public void animate()
    {
        animationRunning = true;
        baseRotation = transform.rotation.eulerAngles;

    }

    void Start () {
		
	}
	
	void FixedUpdate () {
		if(!animationEnded & animationRunning)
        {
            compteur += speedAnimation;

            Vector3 v = baseRotation + compteur*new Vector3(0, 0, 1);
            transform.rotation = Quaternion.Euler(v);
            if(compteur >= 180)
            {
                animationEnded = true;
            }
        }
	}
}
