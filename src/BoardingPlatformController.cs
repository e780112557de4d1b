/*
 * Exposes a platform's position and lets callers switch its NavMeshObstacle on or off; Awake
 * caches both components, so calls are valid only after it has run.
 */
using UnityEngine;
using UnityEngine.AI;

public class BoardingPlatformController : MonoBehaviour
{
    private Transform position;
    private NavMeshObstacle obstacle;

    void Awake()
    {
        position = GetComponent<Transform>();
        obstacle = GetComponent<NavMeshObstacle>();
    }

    public void ObstacleActivation(bool value)
    {
        obstacle.enabled = value;
    }

    public Vector3 getPosition()
    {
        return position.position;
    }
}
