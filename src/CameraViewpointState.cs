/*
 * A camera state that holds the view on the first transform of listPos for stayTime seconds. It
 * then moves on to the rest of the list through a CameraDisplaceState, or back to the player once
 * one point is left. Each transition replaces camera.currentState.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraViewpointState : CameraState { 
    
    //temps pour aller d'un bout à l'autre de la liste
    public static float travelTime =1;
    private CameraScript camera;
    private List<Transform> listPos;
    private float currentTime;
    private float stayTime=1;

    //constructeur
    public CameraViewpointState(CameraScript cam, List<Transform> pos)
    {
        camera = cam;
        listPos = pos;
        currentTime = 0;
    }

    public void UpdateState()
    {
        currentTime += Time.deltaTime;
        if (currentTime > stayTime)
        {
            if (listPos.Count > 1)
            {
                // GetRange builds a new list without the current point, so each state gets a
                // shorter list; the next state begins once the travelTime move ends.
                toViewpointState(listPos.GetRange(1,listPos.Count-1), travelTime);
            }
            else
            {
                toChasingState();
            }
        }
        else
        {
            camera.viewPoint(listPos[0].position);
        }
    }
    public void toChasingState()
    {
        toChasingState(camera.getPlayerPos().gameObject);
    }
    public void toChasingState(GameObject obj)
    {
        camera.chasingState.setTarget(obj);
        toDisplaceState(obj.transform.position, camera.chasingState, CameraDisplaceState.backtoplayertime);
    }
    public void toViewpointState( List<Transform> listPos, float timeN)
    {
        if (listPos.Count > 0)
        {
            CameraViewpointState next = new CameraViewpointState(camera, listPos);
            toDisplaceState(listPos[0].position, next, timeN);
        }
    }
    public void toDisplaceState(Vector3 pos, CameraState nextState,float timeN)
    {
        // The move starts from the held point, listPos[0], not from the camera's actual position.
        CameraDisplaceState next = new CameraDisplaceState(camera, listPos[0].position, pos, timeN, nextState);
        camera.currentState = next;
    }
}
