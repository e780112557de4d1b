using UnityEngine;

/// <summary>
/// Plays the ground ripple shader once, when this rock lands.
/// </summary>
public class RockWaveOnGroundContact : MonoBehaviour
{
    //Variable to modify Plane's material
    private float shaderGraphAnimation = 0;
    private Renderer[] planeRenderer;
    

    //bool to see if the animation is launched
    private bool animationStart = false;

    //The variable to modify the animation speed
    public float animationSpeed = 10.0f;

    //bool to play the sound only once
    private bool soundLaunched = false;

    // Start is called before the first frame update
    void Start()
    {
        planeRenderer = gameObject.GetComponentsInChildren<Renderer>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Ground"))
        {
            animationStart = true;
            // Once the sound has played, a later landing only restarts the animation.
            if (!soundLaunched)
            {
                GetComponent<AudioSource>().Play();
                soundLaunched = true;
            }

        }

    }



    // Update is called once per frame
    void Update()
    {
        if (!animationStart) return;

        //Because the parent was moving, I had to do this to have the correct position for the collider. This can surely be done in a better way
        gameObject.GetComponentInChildren<Transform>().rotation = new Quaternion(0.0f, 0.0f, 0.0f, 1);

        //Updating each renderer's material
        foreach (Renderer renderer in planeRenderer)
        {
            // The value is written before it is clamped, so the first frame after landing sends 0.
            renderer.material.SetFloat("Vector1_AB8FDCC3", shaderGraphAnimation); //Update the value "Vector1_9739FF31" for cubes and "Vector1_AB8FDCC3" for plane
        }

        //shaderGraphAnimation is the variable for the value of the texture rendering. The smaller the animation the less will be the texture rendering. Need care.
        if (shaderGraphAnimation < 0.05f)
        {
            // The value never drops below 0.05 before it grows.
            shaderGraphAnimation = 0.05f;
        }
        // At the default speed of 10 this adds 0.1 per second, so the value goes from 0.05 to 1 in
        // about 9.5 seconds.
        shaderGraphAnimation += (Time.deltaTime * animationSpeed * 0.01f);

        //once the animation is complete, it stops.
        if (shaderGraphAnimation > 1.0f)
        {
            // Any further ground contact sets animationStart again but keeps the value above 1.
            animationStart = false;
        }
    }
}
