/*
 * Scatters grass prefab instances around this object at start, either uniformly over a rectangle
 * or as clumps around random centres. Each blade gets a random yaw, a random size factor and an
 * emission colour. The colour comes from a ColorHSV whose first argument is drawn from a band
 * chosen by the colour flags.
 */
using UnityEngine;

public class HerbeCreator : MonoBehaviour
{
    public GameObject herbe;
    public int count = 50; // nombre d'herbe
    /// <summary>
    /// Half-extents of the placement rectangle: element 0 along x and element 1 along z, so it
    /// needs at least two entries.
    /// </summary>
    public float[] range = new float[2];
    public bool cyanToYellow = true;
    public bool yellowToMagenta;
    public bool magentToCyan;
    public bool byGroup;
    public Vector2 windDirection;
    public float windForce = 3.0f;
    public int nbGroup = 6;
    public int nbHerbesParGroupe = 15;
    public int randomNbHerbes = 5;
    public float distanceGroupHerbes = 2.0f;
    public float randomSpread = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        if (!byGroup)
        {
            for (int i = 0; i < count; i++)
            {
                // 2*(value-0.5) spans -1 to 1, so with range = {4, 2} blades land between x-4 and
                // x+4 and between z-2 and z+2 around this object.
                Vector3 pos = transform.position + new Vector3(2 * (Random.value - 0.5f) * (range[0]), 0,
                    2 * (Random.value - 0.5f) * (range[1]));
                // on peut maintenant créer les herbes tout simplement
                var obj = Instantiate(herbe, pos, Quaternion.Euler(new Vector3(0, 360 * Random.value, 0)), transform);
                // Multiplies the prefab scale by a factor between 0.5 and 1.5.
                obj.transform.localScale = (1 + (Random.value - 0.5f)) * obj.transform.localScale;
                Color col;
                // The flags are tested in this order, so cyanToYellow, true by default, wins over
                // the other two; with all three false the full 0 to 360 span is used.
                if (cyanToYellow)
                {
                    col = new ColorHSV(120 * Random.value + 120, 1f, 1f).ToColor();
                }
                else if (magentToCyan)
                {
                    col = new ColorHSV(120 * Random.value, 1f, 1f).ToColor();
                }
                else if (yellowToMagenta)
                {
                    col = new ColorHSV(120 * Random.value + 240, 1f, 1f).ToColor();
                }
                else
                {
                    col = new ColorHSV(360 * Random.value, 1f, 1f).ToColor();
                }

                // Index 1 takes the second Renderer found in the instance hierarchy, so the prefab
                // must have at least two.
                obj.GetComponentsInChildren<Renderer>()[1].material.SetColor("_EmissionColor", col);
            }
        }
        else
        {
            for (int i = 0; i < nbGroup; i++)
            {
                Vector3 pos = transform.position + new Vector3(2 * (Random.value - 0.5f) * (range[0]), 0,
                    2 * (Random.value - 0.5f) * (range[1]));
                // The integer Random.Range excludes its upper bound, so with 15 per group and
                // randomNbHerbes 5 a group holds 10 to 19 blades.
                int randomHerbes = Random.Range(-randomNbHerbes, randomNbHerbes);
                float randomSpreadVariable = randomSpread * Random.value;
                // on peut maintenant créer les groupes d'herbes
                for (int j = 0; j < nbHerbesParGroupe + randomHerbes; j++)
                {
                    // Offset within the clump, inside a square whose half-width is
                    // distanceGroupHerbes plus an extra spread drawn once per group, up to
                    // randomSpread.
                    Vector3 posHerbe = new Vector3(2 * (Random.value - 0.5f) * (distanceGroupHerbes + randomSpreadVariable),
                        0,
                        2 * (Random.value - 0.5f) * (distanceGroupHerbes + randomSpreadVariable));
                    var obj = Instantiate(herbe, pos + posHerbe, Quaternion.Euler(new Vector3(0, 360 * Random.value, 0)), transform);
                    obj.transform.localScale = (1 + (Random.value - 0.5f)) * obj.transform.localScale;
                    Color col;
                    if (cyanToYellow)
                    {
                        col = new ColorHSV(120 * Random.value + 120, 1f, 1f).ToColor();
                    }
                    else if (magentToCyan)
                    {
                        col = new ColorHSV(120 * Random.value, 1f, 1f).ToColor();
                    }
                    else if (yellowToMagenta)
                    {
                        col = new ColorHSV(120 * Random.value + 240, 1f, 1f).ToColor();
                    }
                    else
                    {
                        col = new ColorHSV(360 * Random.value, 1f, 1f).ToColor();
                    }

                    obj.GetComponentsInChildren<Renderer>()[1].material.SetColor("_EmissionColor", col);
                }
            }
        }
        
    }

    void FixedUpdate()
    {
    }
}
