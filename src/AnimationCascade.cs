/*
 * Emits copies of cubeEmis near the first checkpoint and feeds each one the next checkpoint
 * position whenever it asks, so the cubes flow along the path given by the child ListPos.
 * FixedUpdate paces emission with a randomised delay, and CreateCube spawns and sets up each cube.
 * Each cube's AnimationCubeMoveCascade calls GetNextPos back. cubesCreer counts live cubes against
 * maxCubes and drops any cube that reaches the end of a non-looping path.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationCascade : MonoBehaviour
{
    public float scale = 1f;
    public float EmissionRate = 0.2f;
    public float dispersion = 0.5f;
    public float dispersionScale = 1f;
    public bool loop = true;
    public int maxCubes = 50;
    public float vitesse = 2f;

    private Transform[] transformListCheckPoint;
    private float timing;

    public bool updatePos;

    public float randomTimeFactor;
    private float randomTime;
    public GameObject cubeEmis;
    private List<GameObject> cubesCreer = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        this.randomTime = Random.value;
        this.transformListCheckPoint = gameObject.GetComponentInChildren<ListPos>().GetListPos();
    }

    /// <summary>
    /// pos is the checkpoint just reached, or -1 before the first. With four checkpoints, a looping
    /// path wraps (3+1)%4 to 0. On a non-looping path, pos 3 makes 3+2 &gt; 4 true, so the cube is
    /// removed, destroyed and given a zero vector.
    /// </summary>
    public Vector3 GetNextPos(int pos, GameObject obj)
    {
        if(this.loop)
        {
            int nextPos = (pos+1)%this.transformListCheckPoint.Length;
            return this.transformListCheckPoint[nextPos].position;
        }
        if (pos + 2> this.transformListCheckPoint.Length)
        {
            this.cubesCreer.Remove(obj);
            Destroy(obj);
            return new Vector3();
        }

        return this.transformListCheckPoint[pos + 1].position;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (this.cubesCreer.Count != this.maxCubes)
        {
            this.timing += Time.deltaTime;
        }
        if (updatePos)
        {
            this.transformListCheckPoint = gameObject.GetComponentInChildren<ListPos>().GetListPos();
        }
        // Emission fires once timing passes a random fraction of EmissionRate: with EmissionRate
        // 0.2 and randomTime 0.5, that is after 0.1 seconds.
        if (this.timing > this.randomTime * this.EmissionRate & this.cubesCreer.Count < this.maxCubes)
        {
            this.randomTime = Random.value;
            CreateCube();
            this.timing -= EmissionRate;
            
        }
    }

    void CreateCube()
    {
        Vector3 pos = this.transformListCheckPoint[0].position + 0.5f * Random.insideUnitSphere;
        GameObject obj = Instantiate(cubeEmis, pos, new Quaternion(), transform);
        // This runs before Init, so the first target gets no dispersion offset. Index -1 resolves
        // to checkpoint 0.
        obj.GetComponent<AnimationCubeMoveCascade>().SetTargetPosition(GetNextPos(-1, obj));
        // The size factor runs from scale/(1+dispersionScale) up to scale: with 1 and 1, from 0.5
        // to 1.
        obj.GetComponent<AnimationCubeMoveCascade>().Init(this.gameObject,this.scale * (1/(1+ this.dispersionScale)) * (1 + dispersionScale*Random.value), this.dispersion, this.vitesse);
        this.cubesCreer.Add(obj);
    }
}
