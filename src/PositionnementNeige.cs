/*
 * Fills a count-by-count grid, spaced taille apart in the xz plane, with prefab cubes. Each cube
 * is raised by up to 0.2 and given a uniform random size, a sinusoid phase and a grey emission of
 * random brightness.
 */
using UnityEngine;

public class PositionnementNeige : MonoBehaviour
{
    public GameObject cube;
    public int count;
    public float taille = 0.1f;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < count; i++)
        {
            for (int j = 0; j < count; j++)
            {
                Vector3 pos = transform.position + new Vector3(taille*i,0.2f*Random.value,taille*j);
                var obj = Instantiate(cube, pos, new Quaternion(), transform);
                
                obj.transform.localScale = cube.transform.localScale.magnitude*(0.5f + 0.5f*Random.value)*Vector3.one;
                // The phase depends on i+j, so cubes on the same diagonal move in step.
                obj.GetComponent<AnimationSinusoid>().randomFactor2 = 0.1f*(j+i)*Mathf.PI;
                var rend = obj.GetComponent<Renderer>();
                rend.material.SetColor("_EmissionColor", (0.5f +0.5f*Random.value)*Color.white);
            }
        }
    }
}
