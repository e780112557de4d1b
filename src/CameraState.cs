/*
 * Camera state contract: an update step and transitions to chasing, viewpoint or displacement
 * states, the last naming its successor.
 */
using System.Collections.Generic;
using UnityEngine;

public interface CameraState
{
    void UpdateState();

    // FROM DEFAULT CHASING	
    void toChasingState();
    void toChasingState(GameObject obj);
    void toViewpointState(List<Transform> listPos, float timeN);
    void toDisplaceState(Vector3 pos, CameraState nextState, float timeN);
}
