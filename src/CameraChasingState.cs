using System.Collections.Generic;
using UnityEngine;

//Le State pour suivre un objetDeBase
public class CameraChasingState: CameraState
{
    private CameraScript camera;
    private GameObject toFollow;

    //Constructeur
    public CameraChasingState(CameraScript cam,GameObject toFollow)
    {
        camera = cam;
        this.toFollow = toFollow;
    }

    //pour suivre l'objet
    public void UpdateState()
    {
        // Places the camera at the target's position plus the camera offset.
        camera.viewPoint(toFollow.transform.position);
    }

    //restez dans le meme etat
    public void toChasingState()
    {
        toChasingState(camera.getPlayerPos().gameObject);
    }

    //preferez dans le même état de poursuite sauf pour un autre objet de base
    public void toChasingState(GameObject obj)
    {
        Vector3 actualPos=camera.transform.position-camera.cameraoffset;
        // The target on the shared chasing state changes even when a move comes first.
        camera.chasingState.setTarget(obj);
        //si on est proche assez de lui
        if (CameraDisplaceState.calculateMagnitude(actualPos, obj.transform.position))
        {
            //on poursuit
            camera.currentState = camera.chasingState;
        }
        else
        {
            //on se rapproche
            toDisplaceState(obj.transform.position,camera.chasingState, CameraDisplaceState.backtoplayertime);
        }
    }

    //passsez dans l'etat avec un transition pour aller aux viewpoints
    public void toViewpointState( List<Transform> listPos, float timeN)
    {
        // An empty list leaves the state unchanged.
        if (listPos.Count > 0)
        {
            CameraViewpointState next = new CameraViewpointState(camera, listPos);
            toDisplaceState(listPos[0].position, next, timeN);
        }
    }

    //passer dans l'état de déplacement 
    public void toDisplaceState(Vector3 pos,CameraState nextState, float timeN)
    {
        CameraDisplaceState next = new CameraDisplaceState(camera, camera.transform.position-camera.cameraoffset, pos, timeN, nextState);
        camera.currentState = next;
    }

    //changer la cible
    public void setTarget(GameObject obj)
    {
        toFollow = obj;
    }
}
