/*
 * Places count prefab copies on a helix of the given radius making numberTour turns, climbing
 * taille/count in y per point; count 10 and taille 2 go from 0 to 1.8.
 */
using UnityEngine;

public class PositionnementSpirale : MonoBehaviour
{
    public GameObject empty;
    public int count;
    public float taille;
    public float radius = 1f;
    public int numberTour;
    private float Zdelta;
    void Start()
    {
        Zdelta = taille/count;
        for (int i = 0; i < count; i++)
        {
            Vector3 pos = transform.position + new Vector3(radius*Mathf.Cos(2* Mathf.PI *((float) i / count) * numberTour), i*Zdelta, radius*Mathf.Sin(2*Mathf.PI * ((float) i / count)*numberTour));
            Instantiate(empty, pos, new Quaternion(), transform);
        }
    }

}
