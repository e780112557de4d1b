/*
 * Holds the bridge's NavMeshObstacle, enabled at start so the bridge blocks navigation until a
 * block turns it off.
 */
using UnityEngine;
using UnityEngine.AI;

public class PontInvisibleController : MonoBehaviour {

    private NavMeshObstacle obstacle;

	private void Start () {
        obstacle = GetComponent<NavMeshObstacle>();
        setObstacleState(true);	
	}

    public void setObstacleState(bool value)
    {
        obstacle.enabled = value;
    }
}
