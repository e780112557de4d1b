using System.Collections.Generic;
using UnityEngine;

public class EmissionCube : MonoBehaviour
{
    /// <summary>
    /// DeltaEmission=Intervalle de recreation des cubes
    /// cube = cube a crée
    /// directionEmission=direction a laquelle est orienté les cubes a la creation
    /// scaling= facteur d'echelle du cube
    /// lifeTime = temps de vie des cubes
    /// </summary>
    public float deltaEmission;
    public GameObject cube;
    public Vector3 directionEmission;
    public float scaling;
    public float lifeTime;
    public float dispersionCreation = 1.0f;
    public float dispersionVitesse = 1.0f;
    public int nombreCube = 1;
    private Vector3 placeCreation;



    //variables privé
    //----------------------------------------------------------------------
    private List<Color> lovedColors;

    private Color realColor;
    private Transform transformPlace;

    private float temps = 0;
    Vector3 oldPlace;


    //----------------------------------------------------------------------
    // Start is called before the first frame update
    void Start()
    {
        oldPlace = this.transform.position;


    }

    void FixedUpdate()

    {
        // Cubes drift along the emitter's last movement direction plus an upward bias; the
        // direction is always rescaled to 0.2 of unit length, and is zero-length only when the
        // emitter has not moved.
        directionEmission = dispersionVitesse * (0.2f * (this.transform.position - oldPlace).normalized + new Vector3(0, 0.3f, 0));
        oldPlace = this.transform.position;


        // Random offset in a cube of side dispersionCreation, shrunk by (1 - scaling) so larger
        // cubes spawn closer to the centre; for example, scaling 0.5 and dispersion 1 give offsets
        // within ±0.25.
        placeCreation = dispersionCreation * new Vector3(UnityEngine.Random.value-0.5f, UnityEngine.Random.value - 0.5f, UnityEngine.Random.value - 0.5f) * (1 - scaling) + this.transform.position;

        temps += Time.deltaTime;
        if (temps > deltaEmission)
        {
            // Starting at -1 spawns nombreCube + 1 cubes per emission.
            for (int i = -1; i < nombreCube; i++)
            {
                
                
                GameObject newCube = Instantiate(cube, placeCreation, new Quaternion());
                // Each cube gets between 50% and 100% of scaling; the prefab must carry a
                // CubeMoving component.
                newCube.GetComponent<CubeMoving>().Init(directionEmission, scaling*(UnityEngine.Random.value*0.5f+0.5f), lifeTime);
                newCube.GetComponent<CubeMoving>().LaunchRelease();
            }
            // Subtracting rather than resetting keeps the leftover time, so the average rate holds
            // even when a frame overshoots.
            temps = temps - deltaEmission;

        }
    }
}
