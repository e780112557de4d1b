using UnityEngine;

public class PositionnementLampe : MonoBehaviour
{
    public int count;
    public GameObject empty;
    public float taille;
    public float radius = 1f;
    public float div;
    public float nombreDeTour = 1f;
    public float phiMax = Mathf.PI/2;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < count; i++)
        {
            // Mathf.Cos and Sin take radians, so t steps by 2*pi*nombreDeTour/count per point.
            float t = 2*Mathf.PI*i*nombreDeTour/count;
            Vector3 pos = transform.position + new Vector3(Mathf.Cos(t), Mathf.Sin(t) + Mathf.Sqrt((Mathf.Abs(Mathf.Cos(t)))));
            var obj = Instantiate(empty, pos, new Quaternion(), transform);
            obj.transform.localScale = 0.2f*transform.localScale;
        }
    }
}
