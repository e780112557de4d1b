using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Plays a dissolve shader once, whenever any collider enters the trigger.
/// </summary>
public class cubeOndeDestruction : MonoBehaviour
{
    //bool to see if the animation is launched
    public bool animationLaunched = false;

    //The variable to modify the animation speed
    public float speed = 1f;

    //Variable to modify Cube's material
    private float alpha;
    private Renderer rend;

    void OnTriggerEnter(Collider col)
    {
        animationLaunched = true;
    }

 

    void nextAnimationStep()
    {
        //Steps for the Destruction animation. ShaderGraph needs the value between 0 to 1.
        alpha += Time.deltaTime*speed;

        // After the animation ends the value resets to 0 but is not written back, so the material
        // keeps its last value.
        if(alpha > 1)
        {
            animationLaunched = false;
            alpha = 0f;
        }

        else
        {
            rend.material.SetFloat("Vector1_9739FF31", alpha); //Update the value to the value wanted.
        }        
    }

    // Use this for initialization
    void Start()
    {
        rend = GetComponent<Renderer>();
        
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        //If the player stepped on the cubefeet, the animation is launched
        if (animationLaunched)
        {
            nextAnimationStep();
        }     
    }
}
