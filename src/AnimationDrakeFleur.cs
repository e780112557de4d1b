/*
 * Keeps a small creature still with a yellow glow until light first reaches it, then makes it fly
 * off for good with a spiralling motion toward targetPosition. Lighted ignores the colour, emitter
 * and priority, and only sets the fleeing flag, which nothing clears. From then on FixedUpdate
 * moves the creature and rewrites its emission on every step.
 */
using UnityEngine;

public class AnimationDrakeFleur : LightObject
{
    public float speed = 3f;
    public float radius = 1f;
    float timing =0f;
    Vector3 targetPosition = new Vector3(0, 0, 0);

    Vector3 randomVect;
    
    bool isFleeing;

    public GameObject flower;

    public void SetTargetPosition(Vector3 target)
    {
        targetPosition = target;
    }

    protected override void Start()
    {
        base.Start();
        // Draws a red line to the target in the Scene view for 5 seconds. It shows whatever target
        // was set before Start ran.
        Debug.DrawLine(targetPosition, transform.position, Color.red, 5);
        randomVect = Random.insideUnitSphere;

        realColor = Color.yellow;
        GetComponent<Renderer>().material.SetColor("_EmissionColor", 30 * realColor);

        colorToChoose = new Color[3];
        colorToChoose[0] = 10 * Color.cyan;
        colorToChoose[1] = 10 * Color.yellow;
        colorToChoose[2] = 10 * Color.magenta;
    }

    Vector3 FonctionPos()
    {
        timing -= Time.deltaTime * 2;
        Vector3 Forward = -(targetPosition - transform.position).normalized;
        Vector3 Left = new Vector3(1, 0, 0);
        Vector3 Up = new Vector3(0, 1, 0);
        Vector3.OrthoNormalize(ref Forward, ref Left, ref Up); 
        // A wobble of radius `radius` turns once every 0.5 s around a drift of 2 units per second
        // toward the target, offset by a fixed random vector.
        return radius * Mathf.Cos(2 * Mathf.PI * timing) * Left + radius * Mathf.Sin(2 * Mathf.PI * timing) * Up - (2 * Forward+randomVect);
    }
    
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (isFleeing)
        {
            // The emission is written first and the base colour is read back afterwards. The first
            // fleeing step therefore uses yellow, and later steps use 30 times the material's main
            // colour.
            GetComponent<Renderer>().material.SetColor("_EmissionColor", 30 * realColor);
            realColor = GetComponent<Renderer>().material.color;
            // speed scales the whole velocity, so with the default of 3 the pull toward the target
            // is 6 units per second.
            transform.position = transform.position + speed * Time.deltaTime * FonctionPos();
        }
    }

    Color realColor;

    Color[] colorToChoose;

    public Color GetRealColor()
    {
        return realColor;
    }

    protected override void Lighted(Color color, GameObject emetor, int priority)
    {
        isFleeing = true;
    }

    protected override void Nighted(Color color, GameObject emetor)
    {
        
    }
}
