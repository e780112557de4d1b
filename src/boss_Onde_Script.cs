/*
 * Plays a one-shot expanding wave while animateOnde is set. Each physics step raises alpha, writes
 * it to a shader float and grows an outer and an inner sphere collider. Once alpha passes 1,
 * everything is reset and the animation stops.
 */
using UnityEngine;

public class boss_Onde_Script : MonoBehaviour
{
    public bool animateOnde;

    private Renderer rend;

    public float alpha;
    public float speed =1;

    public float alphaRadius;
    public float offsetSpeedCollider =-0.2f;

    public SphereCollider ExtSphere;
    public SphereCollider IntSphere;


    void Start()
    {
        rend = GetComponent<Renderer>();
    }

   void nextAnimationStep()
    {
        alpha += Time.deltaTime* speed;	
        // The radius grows at speed plus offsetSpeedCollider, 0.8 per second by default, so the
        // collider ends near 0.8 after about one second.
        alphaRadius += Time.deltaTime * (offsetSpeedCollider + speed);
        
		if (alpha > 1.0f)
        {
            animateOnde = false;
            // Resetting to 0 lets a new true animateOnde replay the wave from the start; the
            // material keeps its last value below 1.
            alpha = 0;
            alphaRadius = 0;
        } 
        else
        {
			rend.material.SetFloat("Vector1_AB8FDCC3", alpha);
            ExtSphere.radius = alphaRadius;
            // The inner sphere is 0.01 smaller, leaving a thin shell between the two colliders.
            IntSphere.radius = alphaRadius - 0.01f;
        }
    }
    

    void FixedUpdate()
    {
        if (animateOnde)
			nextAnimationStep();
    }
}
