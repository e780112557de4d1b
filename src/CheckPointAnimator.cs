/*
 * Animates the child cubes of a checkpoint. Each fixed update orbits every child transform around
 * this object's position about world up, at speedRot times a random factor per cube. The public
 * calls change speedRot, the AnimationSinusoid time factors or the emission colour. speedRot
 * starts at 0, so the cubes stay still until one of them is called.
 */
using UnityEngine;

public class CheckPointAnimator : MonoBehaviour
{

    Transform[] cubes;
    float[] randomSpeed;

    AnimationSinusoid[] cubesSinus;
    Renderer[] cubesRenderer;

    float speedRot;
    public float lowSpeed = 0.08f;
    public float highSpeed = 0.5f;

    public float ultraHightSpeed = 8f;



    // Start is called before the first frame update
    void Start()
    {
        cubes = GetComponentsInChildren<Transform>();
        cubesSinus = GetComponentsInChildren<AnimationSinusoid>();
        cubesRenderer = GetComponentsInChildren<Renderer>();

        randomSpeed = new float[cubes.Length];
        // Index 0 of GetComponentsInChildren<Transform> is this object's own transform, so it is
        // skipped and never orbits. The factors fall between 0.2 and 2.2.
        for (int i = 1; i < cubes.Length; i++)
        {
            randomSpeed[i] = 0.2f + 2.0f * UnityEngine.Random.value;
        }
    }

    public void Desactivate()
    {
        speedRot = lowSpeed;
        foreach (AnimationSinusoid ani in cubesSinus)
        {
            ani.timeFactor = 0.1f;
        }
        for (int i = 1; i < cubesRenderer.Length; i++)
        {
            // The loop starts at 1, so the first renderer found keeps its emission colour.
            cubesRenderer[i].material.SetColor("_EmissionColor", Color.black);
        }
    }

    public void Activate()
    {
        speedRot = highSpeed;
        foreach (AnimationSinusoid ani in cubesSinus)
        {
            ani.timeFactor = 1f;
        }
        for (int i = 1; i < cubesRenderer.Length; i++)
        {
            cubesRenderer[i].material.SetColor("_EmissionColor", Color.white);
        }
    }

    public void BackToCheckPoint()
    {
        foreach (AnimationSinusoid ani in cubesSinus)
        {
            ani.timeFactor = 4f;
        }
    }

    public void ReviveStart()
    {
        foreach (AnimationSinusoid ani in cubesSinus)
        {
            ani.timeFactor = 1f;
        }

        speedRot = ultraHightSpeed;
    }

    public void ReviveEnd()
    {
        foreach (AnimationSinusoid ani in cubesSinus)
        {
            ani.timeFactor = 1f;
        }
        speedRot = highSpeed;

    }

    private void FixedUpdate()
    {
        for (int i = 1; i < cubes.Length; i++)
        {
            
            // The angle is in degrees per fixed step: highSpeed 0.5 with a factor of 1.2 turns
            // that cube 0.6 degrees each step.
            cubes[i].RotateAround(transform.position, Vector3.up, speedRot * randomSpeed[i]);

            
            
        }
    }
}
