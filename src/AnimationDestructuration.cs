/*
 * Breaks a lit object into a grid of small cubes that shudder while strong enough light stays on
 * it, then scatter once enough lit time has built up. Light at or above lightTreshold hides the
 * object's own renderer, builds the cube grid on the first such call, restarts the shudder and
 * advances a timer. Weaker light goes to Nighted, which shows the object again and stops the
 * shudder. FixedUpdate releases every cube and destroys this object once the timer passes
 * preExplosionTime.
 */
using UnityEngine;


public class AnimationDestructuration : LightObject
{

    /// <summary>
    /// Minimum light priority that starts the break-up; any lower priority is handled as darkness
    /// through Nighted.
    /// </summary>
    public int lightTreshold = 1;

    public float preExplosionTime = 0f;
    public float preExplosionFreq = 2f;
    public int subDivision;

    public GameObject cube;
    public float lifeTime;

    /// <summary>
    /// Accumulated lit time. Nothing resets it when the light leaves, so separate exposures add up
    /// toward preExplosionTime.
    /// </summary>
    float timing = 0f;

    private Color realColor;

    private bool isMeshed = false;

    CubeMoving[] cubeMovingArray;

    protected override void Start()
    {
        base.Start();
        // The colour comes from the base class so that the pieces can be tinted to match the
        // object.
        realColor = getRealColor();
        GetComponent<Renderer>().material.SetColor("_EmissionColor", realColor);
    }

    protected override void Lighted(Color color, GameObject emetor, int priority)
    {
        if (priority >= lightTreshold)
        {
            GetComponent<Renderer>().enabled = false;
            if (!isMeshed)
            {
                Meshing();
            }
            // Every qualifying lit call recolours all pieces and relaunches their shudder, not
            // only the first call.
            for (int i = 0; i < cubeMovingArray.Length; i++)
            {
                cubeMovingArray[i].ColorCube(realColor);
                cubeMovingArray[i].LaunchPreExplosion(preExplosionFreq);
            }
            timing += Time.deltaTime;
        }
        else
        {
            Nighted(color, emetor);
        }
    }

    protected override void Nighted(Color color, GameObject emetor)
    {
        GetComponent<Renderer>().enabled = true;
        if (isMeshed)
        {
            for (int i = 0; i < cubeMovingArray.Length; i++)
            {
                cubeMovingArray[i].EndPreExplosion();
            }
        }
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // Once lit time passes preExplosionTime, every piece is released and this object is
        // removed.
        if (timing > preExplosionTime)
        {
            for (int i = 0; i < cubeMovingArray.Length; i++)
            {
                cubeMovingArray[i].LaunchRelease();
            }
            Destroy(gameObject);
        }
    }

    private void Meshing()
    {
        isMeshed = true;
        // Each piece is one subDivision-th of the object's scale per axis, and the array holds
        // subDivision cubed pieces.
        Vector3 sizeCube = transform.localScale / subDivision;
        cubeMovingArray = new CubeMoving[subDivision*subDivision*subDivision];
        int count = 0;
        // Indices run from -subDivision/2 up to, but not including, subDivision/2 plus the
        // remainder. For 3 this gives -1, 0, 1 and for 4 it gives -2, -1, 0, 1. Each axis
        // therefore yields exactly subDivision cells, and even counts sit half a cell off centre.
        for (int h = -subDivision / 2; h < subDivision / 2+subDivision%2; h++)
        {
            for (int i = -subDivision / 2; i < subDivision / 2 + subDivision % 2; i++)
            {
                for (int j = -subDivision / 2; j < subDivision / 2 + subDivision % 2; j++)
                {
                    Vector3 offPosCube = new Vector3(sizeCube.x * h, sizeCube.y * i, sizeCube.z * j);
                    GameObject newCube = Instantiate(cube, offPosCube + transform.position, new Quaternion());

                    cubeMovingArray[count] = newCube.GetComponent<CubeMoving>();
                    count++;
                    
                    // The piece gets its grid offset moved randomly by up to half a unit, the x
                    // size of a cell and lifeTime.
                    newCube.GetComponent<CubeMoving>().Init(offPosCube + .5f * Random.insideUnitSphere, sizeCube.x, lifeTime, true);
                    newCube.GetComponent<CubeMoving>().LaunchPreExplosion(preExplosionFreq);
                }
            }
        }
        GetComponent<MeshRenderer>().enabled = false;
    }
}
