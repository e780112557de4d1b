/*
 * Builds a sphere of pieces and keeps turning its rings. Start instantiates count meridians of
 * count pieces each and parents each pair of opposite meridians under one shared empty. Every
 * piece is recorded twice: in cerclesLeft by great circle and in cerclesRight by latitude.
 * FixedUpdate alternates between the two kinds of ring every timerBeforeChange seconds. Each time
 * it reparents every piece to the matching parents, shifts the bookkeeping lists by one place and
 * picks a random ring to rotate. stopAll ends the motion and lets the pieces fall.
 */
using System.Collections.Generic;
using UnityEngine;

public class PositionnementSphere : MonoBehaviour
{
    public float radius;
    public int count;
    public GameObject objectToCreate;
    public GameObject circle;
    public GameObject empty;
    public GameObject luciole;
    public float speedRotation = 20;
    public float timerChange;
    /// <summary>
    /// Indexed by i + count/2, one list per latitude; each holds one piece from every meridian.
    /// </summary>
    public List<GameObject>[] cerclesRight;
    /// <summary>
    /// count/2 lists, each a full great circle made of meridians j and j - count/2.
    /// </summary>
    public List<GameObject>[] cerclesLeft;
    private bool typeTurn;
    private int random;
    public float probaLuciole = 0.05f;
    public bool createSphere = true;
    public float timerBeforeChange = 0.5f;
    private bool stopAllState;
    List<GameObject> cerclesParent = new List<GameObject>();
    /// <summary>
    /// One empty per latitude ring, offset along z; these are the parents used when latitude rings
    /// turn.
    /// </summary>
    List<GameObject> cerclesParentRight = new List<GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        cerclesRight = new List<GameObject>[count];
        cerclesLeft = new List<GameObject>[count/2];
        // cercles droits
        for (int i = 0; i < count; i++)
        {
            // on commence par numéroter les cercles droits de -count/2 à count/2 (ils resteront fixes)
            cerclesRight[i] = new List<GameObject>();
        }
        
        for (int j = -count/2; j < count/2; j++)
        {
            // (float)j/count/2f is j/(2*count), so the offsets run from -radius/4 up to just under
            // radius/4.
            GameObject child = Instantiate(empty, gameObject.transform.position + radius*((float) j / count/2f)*new Vector3(0,0,1), new Quaternion(), transform);
            cerclesParentRight.Add(child);
            GameObject cercleParent;
            // on crée le cercle parent et on le sépare dès qu'on passe pour aavoir un parent en chaque axe de rotation différent
            if (j < 0)
            {
                cercleParent = Instantiate(empty, gameObject.transform.position, new Quaternion(), transform);
                cerclesLeft[j+count/2] = new List<GameObject>();
                cerclesParent.Add(cercleParent);
            }
            else // on recrée pas de cercle
            {
                // For j >= 0, cerclesParent[j] was made at j - count/2, whose teta is pi smaller,
                // so the two halves of one great circle share a parent.
                cercleParent = cerclesParent[j];
            }
            // on prend ensuite une des valeurs de teta
            float teta = 2*Mathf.PI*j/count; // on va de -pi à pi
            for (int i = -count/2; i < count/2; i++)
            {
                // phi steps by pi/count from -pi/2 and teta by 2*pi/count; count 20 gives steps of
                // 9 and 18 degrees.
                float phi = Mathf.PI * i / count;
                Vector3 pos = transform.position + radius*new Vector3(Mathf.Cos(phi)*Mathf.Cos(teta), Mathf.Cos(phi)*Mathf.Sin(teta), Mathf.Sin(phi));
                GameObject clone;
                // on crée tous les cercles on controlera ensuite leur taille
                float random = Random.value;
                // probaLuciole of the pieces are fireflies.
                if (random < probaLuciole)
                {
                    clone = Instantiate(luciole, pos, new Quaternion(), cercleParent.transform);
                }
                else if (random < 0)
                {
                    clone = Instantiate(empty, pos, new Quaternion(), cercleParent.transform);
                }
                else
                {
                    clone = Instantiate(objectToCreate, pos, new Quaternion(), cercleParent.transform);
                }
                // Pieces face their parent's position, which is the sphere centre.
                clone.transform.LookAt(cercleParent.transform.position);
                // Every piece must carry a RandomMove component, which gets a reference back to
                // this sphere.
                clone.GetComponent<RandomMove>().sphere = GetComponent<PositionnementSphere>();
                // on ajoute ensuite le cercle au bon endroit
                if (j< 0)
                {
                    cerclesLeft[j+count/2].Add(clone);
                }
                else
                {
                    cerclesLeft[j].Add(clone);
                }
                
                cerclesRight[i+count/2].Add(clone);
            }
        }
        print(cerclesLeft[0].Count);
        print(cerclesParent[0].GetComponentsInChildren<Transform>().Length);
    }

    void changeConfiguration(bool r)
    {
        // SetParent keeps world positions, so pieces stay in place and only their parent changes,
        // letting the chosen ring rotate as one transform.
        if (r)
        {
            for (int i = 0; i < cerclesRight.Length; i++)
            {
                foreach (var cube in cerclesRight[i])
                {
                    cube.transform.SetParent(cerclesParentRight[i].transform);
                }
            }
        }
        else
        {
            for (int i = 0; i < cerclesLeft.Length; i++)
            {
                foreach (var cube in cerclesLeft[i])
                {
                    cube.transform.SetParent(cerclesParent[i].transform);
                }
            }
        }
    }

    void updateAfterMoveRight()
    {
        for (int i = 0; i < cerclesLeft.Length; i++)
        {
            GameObject temp = cerclesLeft[i][0];
            // Rotates each list by one place: entry j moves to j+1 and the last entry wraps to
            // index 0; the length of list 0 is used for every list.
            for (int j = 1; j < cerclesLeft[0].Count; j++)
            {
                GameObject temp2 = cerclesLeft[i][j];
                cerclesLeft[i][j] = temp;
                temp = temp2;
            }

            cerclesLeft[i][0] = temp;
        }
    }
    void updateAfterMoveHB()
    {
        for (int i = 0; i < cerclesRight.Length; i++)
        {
            GameObject temp = cerclesRight[i][0];
            for (int j = 1; j < cerclesRight[0].Count; j++)
            {
                GameObject temp2 = cerclesRight[i][j];
                cerclesRight[i][j] = temp;
                temp = temp2;
            }

            cerclesRight[i][0] = temp;
        }
    }
    
    void tourGD(int numAnneaux)
    {
        GameObject anneauxLeft = cerclesParentRight[numAnneaux];
        anneauxLeft.transform.rotation = anneauxLeft.transform.rotation * Quaternion.Euler(0,0, Time.deltaTime*speedRotation);
    }
    
    void tourHB(int numAnneaux)
    {
        GameObject anneauxRight = cerclesParent[numAnneaux];
        
        Transform[] allChildren = anneauxRight.GetComponentsInChildren<Transform>();
        Vector3 position = anneauxRight.transform.position;
        // The axis is the normal of the plane through the parent and two of its hierarchy entries;
        // entry 0 is the parent itself, since GetComponentsInChildren includes it.
        anneauxRight.transform.RotateAround(anneauxRight.transform.position, -Vector3.Cross(allChildren[1].position-position,allChildren[1+count/2].position-position),speedRotation*Time.deltaTime);
    }

    public void stopAll()
    {
        // Halts FixedUpdate's turns; gravity, solid colliders and disabled RandomMove then let the
        // pieces drop as physics bodies, with their lights off.
        stopAllState = true;
        var rigibodies = GetComponentsInChildren<Rigidbody>();
        foreach (var rigidbody in rigibodies)
        {
            rigidbody.useGravity = true;
        }

        var colliders = GetComponentsInChildren<Collider>();
        foreach (var coll in colliders)
        {
            coll.isTrigger = false;
        }
        var randomMove = GetComponentsInChildren<RandomMove>();
        foreach (var move in randomMove)
        {
            move.enabled = false;
        }

        var allLight = GetComponentsInChildren<Light>();
        foreach (var light in allLight)
        {
            light.enabled = false;
        }
    }

    void FixedUpdate()
    {
        if (!stopAllState)
        {
            timerChange += Time.deltaTime;
        
            if (timerChange > timerBeforeChange)
            {
                if (!typeTurn)
                {
                    random = Random.Range(0, cerclesParentRight.Count);
                    timerChange = 0;
                    typeTurn = true;
                    changeConfiguration(true);
                    // Degrees per second that turn a latitude ring by 360/count, one meridian
                    // step, over timerBeforeChange; count 20 and 0.5 s give 36 degrees per second.
                    speedRotation = 360f / count/timerBeforeChange;
                    updateAfterMoveHB();
                }
                else
                {
                    random = Random.Range(0, cerclesParent.Count);
                    timerChange = 0;
                    typeTurn = false;
                    changeConfiguration(false);
                    // Half that rate, so a great circle turns 180/count degrees, one phi step, per
                    // interval.
                    speedRotation = 0.5f*(360f / count)/timerBeforeChange;
                    updateAfterMoveRight();
                }
            }
            if (typeTurn)
            {
                tourGD(random);
            }
            else
            {
                tourHB(random);
            }

        }
    }
}
