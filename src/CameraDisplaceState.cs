using System.Collections.Generic;
using UnityEngine;

//l'etat de déplacement
public class CameraDisplaceState : CameraState { 

    //epsilon pour définir à quelle distance on est considéré proche
    public static float magepsilon=0.01f;
    //temps pour revenir au joueur
    public static float backtoplayertime = 0.5f;
    private CameraScript camera;
    private CameraState nextState;

    //variables de déplacement
    private Vector3 startpos;
    private Vector3 endpos;
    private float timeneeded;
    private float timer;
    private Vector3 actualpoint;


    //constructeur
    public CameraDisplaceState(CameraScript cam, Vector3 start, Vector3 end, float timeN, CameraState next)
    {
        camera = cam;
        nextState = next;
        startpos = start;
        endpos = end;
        timeneeded = timeN;
        timer = 0;
    }

    public void UpdateState()
    {
        //temps passé
        timer += Time.deltaTime;
        // The move ends on the first frame past timeneeded. That frame does not snap the camera to
        // the end point.
        if (timer > timeneeded)
        {
            //si temps écoulé, passer dans l'etat suivant
            camera.currentState = nextState;
        }
        else
        {
            //sinon se déplacer
            actualpoint=calculatePosition();
            camera.viewPoint(actualpoint);
        }
    }

    //passer dans l'etat de poursuite avec un désplacement..
    public void toChasingState()
    {
        toChasingState(camera.getPlayerPos().gameObject);
    }

    //.. vers un object précis
    public void toChasingState(GameObject obj)
    {
        // If the move is interrupted, the new move starts from the point reached so far, so there
        // is no jump.
        if (timer < timeneeded)
        {
            actualpoint= calculatePosition();

        }
        else
        {
            actualpoint = endpos;

        }
        camera.chasingState.setTarget(obj);
        //si proche en assez de l'objet
        if (calculateMagnitude(actualpoint, obj.transform.position))
        {
            //poursuivre
            camera.currentState = camera.chasingState;
        }
        else {
            //sinon se rapprocher sur backtoplayertime
            CameraDisplaceState next = new CameraDisplaceState(camera, actualpoint, obj.transform.position, backtoplayertime,camera.chasingState);
            camera.currentState = next;

        }
    }


    //passer dans l'etat de viewpoint avec un déplacement..
    public void toViewpointState( List<Transform> listPos, float timeN)
    {
        if (listPos.Count > 0)
        {
            CameraViewpointState next = new CameraViewpointState(camera, listPos);
            if (timer < timeneeded)
            {
                actualpoint = calculatePosition();
            }else
            {
                actualpoint = endpos;
                // A move that has already ended passes a time of zero, so the new move takes the
                // full timeneeded.
                timer = 0;
            }
            if (calculateMagnitude(actualpoint, listPos[0].position))
            {
                camera.currentState = next;
            }
            else
            {
                // The new move gets only the time this move had left. The timeN argument is
                // ignored.
                CameraDisplaceState nextD = new CameraDisplaceState(camera, actualpoint, listPos[0].position, timeneeded-timer, next);
                camera.currentState = nextD;

            }
        }
    }

    //passser dans l'etat de déplacement avec un autre etat déplacement
    public void toDisplaceState(Vector3 pos, CameraState nextS, float timeN)
    {
        if (timer < timeneeded)
        {
            actualpoint = calculatePosition();
        }
        else
        {
            actualpoint = endpos;
        }
        CameraDisplaceState next = new CameraDisplaceState(camera, actualpoint, pos, timeN, nextS);
        camera.currentState = next;
    }

    //Methode pour savoir sion est proche d'un objet
    public static bool calculateMagnitude(Vector3 actualPos,Vector3 targetPos)
    {
        // Points count as close when they are less than 0.01 units apart.
        return (actualPos - targetPos).magnitude < magepsilon;
    }

    private Vector3 calculatePosition()
    {
        // The smoothstep 3u² − 2u³, where u = timer/timeneeded, so the end point is reached at u =
        // 1. Example: u = 0.25 gives 0.15625.
        return Vector3.Lerp(startpos, endpos, (((3 * timer*timer) / (timeneeded *timeneeded)) - ((2 * timer*timer*timer) / (timeneeded * timeneeded*timeneeded))));
        

    }
}
