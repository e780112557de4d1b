/*
 * Drifts an object between random points around the player. Each goal lies altitude units above
 * the player plus up to randomAmplitudeV3 in any direction. The object travels to the goal over
 * distance / speed seconds; once it is within distanceDetectionGoal it picks a new goal from its
 * current spot. A goal stays fixed after it is chosen, even if the player moves.
 */
using UnityEngine;

public class AnimationFirstBorn : MonoBehaviour
{
    public float randomAmplitudeV3 = 4f;

    public float distanceDetectionGoal = 0.2f;

    public Transform playerTransform;

    public float speed = 2f;

    public float altitude = 1.5f;

    Vector3 goal;

    Vector3 initialPos;

    float timer;

    float timeToGetToGoal;
    // Start is called before the first frame update
    void Start()
    {
        goal = playerTransform.position + altitude*Vector3.up + randomAmplitudeV3 * Random.insideUnitSphere;
        initialPos = transform.position;

        // Travel time from distance and speed: 6 units at speed 2 takes 3 s.
        timeToGetToGoal = (goal - transform.position).magnitude / speed;
    }

    void FixedUpdate()
    {
        timer += Time.deltaTime;

        if (distanceDetectionGoal > (transform.position - goal).magnitude) 
        {
            goal = playerTransform.position + altitude * Vector3.up + randomAmplitudeV3 * Random.insideUnitSphere;
            timer = 0;
            initialPos = transform.position;

            timeToGetToGoal = (goal - transform.position).magnitude / speed;
        }

        // Vector3.Slerp treats both positions as directions from the world origin, so the path
        // arcs around the origin. Slerp clamps its ratio, so the object waits at the goal once the
        // time is up.
        transform.position = Vector3.Slerp(initialPos, goal, timer / timeToGetToGoal);
    }
}
