/*
 * Flies a glowing creature that switches between seeking light and scattering. Each physics step
 * it moves by the velocity from FonctionPos: a circular wobble around a heading toward
 * targetPosition, plus a random drift that is re-rolled every timeRandomDirection seconds.
 * Whenever it comes within distanceDetection of its target it flips mode. A fleeing creature heads
 * back near ObjStart and seeks light; a seeking one picks a random point within dispersion and
 * flees. While it is seeking, Lighted retargets it onto the light's emitter, and goToRandomCol
 * drifts its emission between cyan, yellow and magenta.
 */
using UnityEngine;

public class AnimationDragon : LightObject
{
    public float vit;
    public float evolutionPosition;
    public float dephasage;
    public float rayon = 0.2f;
    float timing;

    float randomu;

    public float dispersion = 5f;

    public float altitude = 5f;

    public float distanceDetection = 30f;
    
    public float timeRandomDirection;
    float timingRandom;

    Vector3 randomVect;

    bool isFleeing;

    Vector3 targetPosition = new Vector3(0, 0, 0);

    public bool isCinematique;

    public GameObject ObjStart;
    
    bool isSearchingLight = true; 
    
    protected override void Start()
    {
        base.Start();
        // The first target lies within 8 units of the spawn point, and the random initial timing
        // desynchronises the wobble between instances.
        targetPosition = transform.position+8*Random.insideUnitSphere;
        randomVect = Random.insideUnitSphere;
        randomu = Random.value;
        timing = randomu;

        realColor = Color.yellow;
        if (!isCinematique)
        {
            // The cinematic flag only skips this first emission write; FixedUpdate writes the
            // emission on every step regardless.
            GetComponent<Renderer>().material.SetColor("_EmissionColor", 30 * realColor);
        }
        goalColor = Color.cyan;
        oldColor = realColor;

        colorToChoose = new Color[3];
        colorToChoose[0] = 10 * Color.cyan;
        colorToChoose[1] = 10 * Color.yellow;
        colorToChoose[2] = 10 * Color.magenta;

    }

    Vector3 FonctionPos()
    {
        timingRandom += Time.deltaTime;
        // Once the interval has elapsed the drift direction is replaced and its timer restarts.
        if (timingRandom > timeRandomDirection)
        {
            timingRandom = 0;
            randomVect = Random.insideUnitSphere;
        }
        timing -= Time.deltaTime * 2;
        // Forward points away from the target, and OrthoNormalize turns the two fixed axes into a
        // plane perpendicular to it for the wobble circle.
        Vector3 Forward = -(targetPosition - transform.position).normalized;
        Vector3 Left = new Vector3(1, 0, 0);
        Vector3 Up = new Vector3(0, 1, 0);
        Vector3.OrthoNormalize(ref Forward, ref Left, ref Up);
        // The wobble circle has radius rayon, and one turn takes 0.5 s because timing drops by 2
        // per second. Subtracting 2·Forward adds 2 units per second toward the target, and
        // randomVect adds the drift.
        return rayon * Mathf.Cos(2 * Mathf.PI * timing) * Left + rayon * Mathf.Sin(2 * Mathf.PI * timing) * Up - (2 * Forward + randomVect);
    }

    protected override void  FixedUpdate()
    {
        base.FixedUpdate();
        goToRandomCol();

        GetComponent<Renderer>().material.SetColor("_EmissionColor", 30 * realColor);

        transform.position = transform.position+Time.deltaTime * FonctionPos();
        Vector3 diff = (transform.position - targetPosition);
        // The distance is recomputed after the first check. If the new target near ObjStart is
        // also within range, the creature flips straight back to fleeing in the same step.
        if(isFleeing & Mathf.Abs(diff.magnitude)<distanceDetection)
        {
            isFleeing = false;
            isSearchingLight = true;
            targetPosition = ObjStart.GetComponent<Transform>().position + 5f * Random.insideUnitSphere;
        }
        diff = (transform.position - targetPosition);
        if (!isFleeing & Mathf.Abs(diff.magnitude) < distanceDetection)
        {
            isFleeing = true;
            isSearchingLight = false;
            // The flee point lies up to dispersion units from the current position, 5 by default.
            Vector3 goal = dispersion * Random.insideUnitSphere + transform.position;
            targetPosition = goal;
        }
        // Faces its heading.
        transform.rotation = Quaternion.LookRotation(targetPosition - transform.position);
    }
    Color realColor;

    public float timeForColorChange = 5f;

    public float timeColorStay = 2f;
    Color[] colorToChoose;

    Color goalColor;
    
    Color oldColor;

    float timingColor;

    public void goToRandomCol()
    {
        timingColor += Time.deltaTime;
        // A new colour is chosen only after the blend has reached the goal and the colour has
        // held. With the defaults, 5 s of blending plus 2 s of holding gives a new goal every 7 s.
        if (realColor == goalColor & timingColor > timeForColorChange + timeColorStay)
        {
            // Random.Range with integers excludes 3, so the pick is one of the three colours, and
            // it can be the current one again.
            goalColor = colorToChoose[Random.Range(0, 3)];
            timingColor = 0;
            oldColor = realColor;
        }
        // Lerp clamps the ratio, so after timeForColorChange the colour stays exactly at the goal.
        realColor = Color.Lerp(oldColor, goalColor, timingColor / timeForColorChange);
    }

    public Color GetRealColor()
    {
        return realColor;
    }

    protected override void Lighted(Color color, GameObject emetor, int priority)
    {
        // Only a seeking creature follows light; while it is fleeing, light is ignored.
        if (isSearchingLight & !isFleeing)
        {
           targetPosition = emetor.transform.position;
        }
    }

    protected override void Nighted(Color color, GameObject emetor)
    {

    }
}
