/*
 * Places count copies of a prefab evenly on a horizontal circle of the given radius around this
 * object; count 4 puts them at 0, 90, 180 and 270 degrees.
 */
using UnityEngine;

public class PositionnementCircle : MonoBehaviour
{
    public int count;
    public GameObject empty;
    public float taille;
    public float radius = 1f;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < count; i++)
        {
            Vector3 pos = transform.position + new Vector3(radius*Mathf.Cos(2* Mathf.PI * ((float) i / count)), 0, radius*Mathf.Sin(2 * Mathf.PI * ((float) i / count)));
            Instantiate(empty, pos, new Quaternion(), transform);
        }
    }
}
