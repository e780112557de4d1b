/*
 * A door opened by lighting symbols. Start numbers each external letter and records its index in
 * keys as unlit. SymbolInteraction reports back through LightSymbol, which colours the matching
 * door letter and drops the index. When the door is lit, Lighted spawns one firefly per unlit
 * symbol, and FixedUpdate walks the camera through them from last to first. Once keys is empty,
 * the door hides, spawns its destroyed version and destroys itself after timeBeforeDestruction.
 */
using System.Collections.Generic;
using UnityEngine;

public class PorteCles : LightObject
{
    private int sizeLucioleList;
    public GameObject destructedPorte; 
    public List<GameObject> lettresPortes;
    public CameraScript cam;
    public List<GameObject> lettresExternes;
    public GameObject luciole;
    public List<GameObject> lucioleList;
    private float timer;
    public float rateTime = 2f;
    private float timerCamera;
    private float rateTimeToNextLuciole = 2f;
    private bool desactivation;
    private bool lucioIsCreated;
    /// <summary>
    /// Starts at 10 so the first lighting is not held back by the 5-second restart delay.
    /// </summary>
    private float timerBeforeRestartAnimation = 10f;
    private float timerDestruction;
    public float timeBeforeDestruction = 3f;

    private bool CamObjectToMove;
    private Vector3 lastPosition;

    /// <summary>
    /// Indices of external letters whose symbols are not yet lit.
    /// </summary>
    private List<int> keys;

    // Start is called before the first frame update
    override protected void Start()
    {
        base.Start();
        keys = new List<int>();
        cam = FindObjectOfType<CameraScript>();
        lastPosition = transform.position;
        for (int i = 0; i <  lettresExternes.Count; i++)
        {
            // The index given to each symbol is the one LightSymbol later receives, so
            // lettresExternes and lettresPortes must line up entry by entry.
            lettresExternes[i].GetComponent<SymbolInteraction>().SetNumber(i);
            keys.Add(i);
        }
    }
    override protected void Lighted(Color color, GameObject emetor, int priority)
    {
        // keys is assigned in Start, so calls made before then do nothing.
        if(keys != null){
            // Fireflies are spawned only after rateTime has passed, none are active and a symbol
            // is still unlit.
            if (timer > rateTime && !lucioIsCreated && keys.Count > 0)
            {
                foreach (var key in keys)
                {
                    var lucio = Instantiate(luciole, transform.position, Quaternion.identity);
                    lucio.GetComponent<AnimationDragonTargetPos>().SetTargetPosition(lettresExternes[key].transform.position);
                    lucioleList.Add(lucio);
                }
                // Index of the last firefly; the camera visits them from this one down to index 0.
                sizeLucioleList = lucioleList.Count - 1;
                lucioIsCreated = true;
                CamObjectToMove = true;
                timer = 0;
            }
        }
     }

    public void LightSymbol(int i, Color color)
    {
        var kid = lettresPortes[i];
        foreach (var rend in kid.GetComponentsInChildren<Renderer>())
        {
            rend.material.SetColor("_EmissionColor", color);
        }

        // A symbol lit a second time finds its index already gone, so nothing is removed.
        if (keys.Contains(i))
        {
            keys.Remove(i);
        }
        
    }

    void followObject(GameObject obj)
    {
        cam.currentState.toChasingState(obj);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if(lucioIsCreated == false){
            timerBeforeRestartAnimation += Time.deltaTime;
        }
        // timer, checked against rateTime in Lighted, advances only after 5 seconds without
        // fireflies and while the door is in its just-lighted state.
        if(timerBeforeRestartAnimation > 5.0 && currentLightState == LightObjectState.HAS_JUST_BEEN_LIGHTED){
            timer += Time.deltaTime;
        }
        if (CamObjectToMove)
        {
            // Any of Z, Q, S or D cancels the firefly tour and returns the camera to chasing.
            if (Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D))
            {
                Desactivate();
            }
            else
            {
                followObject(lucioleList[sizeLucioleList]);
                // The camera counts as settled when it moved less than 0.01 since the previous
                // step; only settled time counts toward moving on to the next firefly.
                if ((lastPosition - cam.transform.position).magnitude < 0.01f)
                {
                    timerCamera += Time.deltaTime;
                }
                
                if (timerCamera > rateTimeToNextLuciole)
                {
                    lucioleList[sizeLucioleList].GetComponent<AnimationDragonTargetPos>().SetDeath(true);
                    if (sizeLucioleList == 0)
                    {
                        lucioleList.Clear();
                        cam.currentState.toChasingState();
                        CamObjectToMove = false;
                        lucioIsCreated = false;
                        timerBeforeRestartAnimation = 0;
                    }
                    // After index 0 this becomes -1, but CamObjectToMove is already false, so the
                    // value is not read.
                    sizeLucioleList--;
                    timerCamera = 0;
                }

                lastPosition = cam.transform.position;
            }
            
        }

        // Runs every step once all symbols are lit: the camera is pointed at the door each time,
        // while the desactivation flag makes the hiding and debris spawn happen only once.
        if (keys.Count == 0)
        {
            List<Transform> list = new List<Transform>();
            list.Add(transform);
            cam.currentState.toViewpointState(list, 5f);
            if (desactivation == false)
            {

                var renderers = GetComponentsInChildren<Renderer>();
                foreach (var renderer in renderers)
                {
                    renderer.enabled = false;
                }
                Desactivate();
                // The destroyed door is spawned turned 90 degrees about y relative to this door.
                var angle = transform.rotation * Quaternion.Euler(0,90,0);
                var newDestructed = Instantiate(destructedPorte, transform.position, angle);
                newDestructed.GetComponent<AnimationDestructionPorte>().activated = true;
                desactivation = true;
            }
            timerDestruction += Time.deltaTime;
            if (timerDestruction > timeBeforeDestruction)
            {
                cam.currentState.toChasingState();
                Destroy(gameObject);
            }
        }
    }

    private void Desactivate()
    {
        cam.currentState.toChasingState();
        foreach (var luccio in lucioleList)
        {
            // Exceptions from a firefly entry, such as one already destroyed, are logged so the
            // loop still kills the rest.
            try
            {
                luccio.GetComponent<AnimationDragonTargetPos>().SetDeath(true);
            }
            catch (System.Exception)
            {
                Debug.Log("Object destroyed");
            }

        }
        lucioleList.Clear();
        CamObjectToMove = false;
        lucioIsCreated = false;
        timerBeforeRestartAnimation = 0;
    }

    override protected void Nighted(Color color, GameObject emetor)
    {

    }
}
