/*
 * Builds animated line segments along each child ListPos path and relaunches them on a timer. For
 * every point list, Start spawns one lineObject per consecutive pair of points, stretched and
 * turned to span that pair. It links each segment to the next through nextLine, marks the final
 * one isEnd and records the first in arrayStartCube. FixedUpdate sets launch on every recorded
 * first segment each time timeToSpark seconds pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineCreator : MonoBehaviour
{
    public float timeToSpark=2f;
    public GameObject lineObject;
    Transform[] listPos;
    private List<AnimationMaterialLineCube> arrayStartCube= new List<AnimationMaterialLineCube>();
    AnimationMaterialLineCube lastMatLine;
    float timer;

    // Start is called before the first frame update
    void Start()
    {
        listPos = GetComponentInChildren<ListPos>().GetListPos();
        ListPos[] allListPos = GetComponentsInChildren<ListPos>();
        foreach(ListPos aListPos in allListPos)
        {
            listPos = aListPos.GetListPos();

            // Each list needs at least two points, because indices 0 and 1 are read directly.
            Vector3 pos1 = listPos[0].position;
            Vector3 pos2 = listPos[1].position;
            GameObject line = Instantiate(lineObject, pos1, Quaternion.identity, transform);
            // The x scale equals the segment length, and FromToRotation turns local X onto the
            // segment, so the prefab's X axis spans from pos1 to pos2.
            line.transform.localScale = new Vector3((pos2 - pos1).magnitude, 1, 1);
            line.transform.rotation = Quaternion.FromToRotation(Vector3.right, listPos[1].position - pos1);
            lastMatLine = line.GetComponentInChildren<AnimationMaterialLineCube>();
            arrayStartCube.Add(lastMatLine);
            pos1 = pos2;
            for (int i = 2; i < listPos.Length; i++)
            {
                pos2 = listPos[i].position;
                line = Instantiate(lineObject, pos1, Quaternion.identity, transform);
                line.transform.localScale = new Vector3((pos2 - pos1).magnitude, 1, 1);
                line.transform.rotation = Quaternion.FromToRotation(Vector3.right, listPos[i].position - pos1);
                AnimationMaterialLineCube matLine = line.GetComponentInChildren<AnimationMaterialLineCube>();
                // The last segment of the polyline ends the chain.
                if (i == listPos.Length - 1)
                {
                    matLine.isEnd = true;
                }
                // Chaining through nextLine links segments of the same list only, because
                // lastMatLine restarts with each list's first segment.
                lastMatLine.nextLine = matLine;
                lastMatLine = matLine;
                pos1 = pos2;
            }
        }
        foreach (AnimationMaterialLineCube animationLine in arrayStartCube)
        {
            animationLine.launch = true;
        }

    }

    void FixedUpdate()
    {
        timer += Time.deltaTime;
        if (timer>timeToSpark)
        {
            timer = 0;
            foreach (AnimationMaterialLineCube animationLine in arrayStartCube)
            {
                animationLine.launch = true;
            }


        }
    }
}
