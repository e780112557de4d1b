/*
 * Walks the NavMeshAgent around a closed loop of waypoints copied from a child ListPos at start.
 */
using UnityEngine;

public class EnemyOld : MonoBehaviour {
    Transform[] transformList;
    Vector3[] positionsList;
    int pos;
    int maxPos;
    UnityEngine.AI.NavMeshAgent agent;

    public float speed = 1f;

    void Start() {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        transformList = gameObject.GetComponentInChildren<ListPos>().GetListPos();
        maxPos = transformList.Length;
        positionsList = new Vector3[maxPos];
        for (int i = 0; i < maxPos; i++) {
            positionsList[i] = transformList[i].position;
        }
    }
    void Update() {
        Vector3 waypoint = positionsList[pos];
        agent.destination = waypoint;
        // Squared distance avoids a square root. A waypoint 0.9 units away gives 0.81, so the
        // index advances and wraps after the last point.
        if ((transform.position - waypoint).sqrMagnitude < 1) {
            pos = (pos + 1) % maxPos;
        }
    }
}
