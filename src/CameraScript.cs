using UnityEngine;

/// <summary>
/// Owns the camera state machine. Each state moves the camera through viewPoint and replaces
/// currentState itself.
/// </summary>
public class CameraScript : MonoBehaviour
{
    //machine à etat puissance 10000
    public CameraChasingState chasingState;
    public CameraState currentState;

    //variable pour poursuivre le joueur
    private GameObject player;
    private Transform playerPos;
    public Vector3 cameraoffset=new Vector3(-10,15,6);


    // Start is called before the first frame update
    void Awake()
    {

        // Created in Awake so chasingState exists before any other script's Start uses it.
        player = GameObject.Find("PlayerGroup");
        chasingState = new CameraChasingState(this,player);
    }

    void Start()
    {
        currentState = chasingState;
        playerPos = player.transform;
    }

    // Update is called once per frame
    void Update()
    {
        currentState.UpdateState();
    }
    
    //positionner la camera par rapport aux coordonnées
    public void viewPoint(Vector3 point)
    {
        // Every state goes through this method, so the offset is always applied.
        transform.position =point+cameraoffset;
    }

    //obtenir la position du joueur
    public Transform getPlayerPos()
    {
        return playerPos;
    }
}
