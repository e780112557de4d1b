/*
 * In Awake, builds nbLine lines of prefab copies starting at this object. Each line fixes one x
 * direction and one z direction at random. Each step then moves one unit along one of the two,
 * giving a staircase path heading into one quadrant.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpashCreator : MonoBehaviour
{
    public GameObject empty;
    public GameObject lineParent;

    public int nbLine = 1;
    public int lengthLine = 6;
    public int amplitudeRandomLenght = 2;
    public float amplitudeRandomScale = 3.0f;
    private Vector3[] directionArray = new Vector3[4];

    private void Awake()
    {
        directionArray[0] = new Vector3(1, 0, 0);
        directionArray[1] = new Vector3(-1, 0, 0);
        directionArray[2] = new Vector3(0, 0, 1);
        directionArray[3] = new Vector3(0, 0, -1);
        for (int i = 0; i < nbLine; i++)
        {
            GameObject obj = Instantiate(lineParent, transform.position, Quaternion.identity, transform);
            // Random.value can reach 1, so lengths run from lengthLine to lengthLine +
            // amplitudeRandomLenght; 6 and 2 give 6 or 7, and 8 only when the value is exactly 1.
            int randomLength = lengthLine + (int)(amplitudeRandomLenght * Random.value);

            Vector3 start = transform.position;
            // on crée ensuite la longueur en affectant la bonne planche à chaque fois pour obtenir la direction
            int random1 = Random.Range(0, 2);
            int random2 = Random.Range(0, 2);
            List<Vector3> randomVectorList = new List<Vector3>();
            randomVectorList.Add(directionArray[random1]);
            randomVectorList.Add(directionArray[2 + random2]);
            for (int j = 0; j < randomLength; j++)
            {
                // Each copy is placed before the step, so the first one sits at the start.
                Instantiate(empty, start, Quaternion.identity, obj.transform);
                start = start + randomVectorList[Random.Range(0, 2)];
            }
        }
    }


}
