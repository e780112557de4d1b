using System.Collections.Generic;
using UnityEngine;

//Trigger qui emmene la caméra jusqu'à une liste de points. Le premier point est atteint, la caméra reste sur ce point un moment. Puis passe dans le point suivant.
//La liste ne doit avoir que le premier élément activé.
public class CameraTrigger : ListPos
{
    //script de camera
    private CameraScript cameraS;

    //Recuperer le script de la camera
    void Start()
    {
        // Needs an object named exactly Camera that has a CameraScript.
        cameraS = GameObject.Find("Camera").GetComponent<CameraScript>();

    }


    // Update is called once per frame
    void Update()
    {
        
    }

    //passer dans l'état des viewpoints
    void OnTriggerEnter(Collider collision)
    {
        List<Transform> toSend = new List<Transform>();
        toSend.AddRange(GetListPos());
        // The first entry is dropped, so the tour starts at the second point. The list must have
        // at least one entry or RemoveAt throws.
        toSend.RemoveAt(0);
        cameraS.currentState.toViewpointState( toSend, CameraViewpointState.travelTime);

        //désactiver l'objet
        gameObject.SetActive(false);
    }
}
