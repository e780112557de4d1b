/*
 * getNextTriangle walks a random path through the nexts tree: it picks branch 0, 1 or 2 other than
 * father and recurses into that child if present. Otherwise it returns the triangle where the
 * branch is missing. getMirorPoint then reads that last pick, so call it on the returned triangle.
 */
using UnityEngine;
using System.Collections.Generic;

public class triangleLevel : MonoBehaviour {

    public MenuAnimationController[] mirorPoint;
    public int direction;
    public int father = -1;
    public int nStrat;
    public Dictionary<int, triangleLevel> nexts = new Dictionary<int, triangleLevel>();
    private int randomNumber;
    
    // Use this for initialization
    void Start () {
        mirorPoint = GetComponentsInChildren<MenuAnimationController>();
    }

    public int getMirorPoint()
    {
        return randomNumber;
    }

    public triangleLevel getNextTriangle()
    {
        randomNumber = Random.Range(0, 3);
        while (randomNumber == father)
        {
            randomNumber = Random.Range(0, 3);
        }

        if(nexts.ContainsKey(randomNumber))
        {
            return nexts[randomNumber].getNextTriangle();
        }
        else
        {
            return this;
        }

    }

	void FixedUpdate () {

    }
}
