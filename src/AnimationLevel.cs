/*
 * Builds a chain of triangle tiles, one per level of a chosen world, adding at most one tile per
 * physics step and waiting until the previous tile's animation has finished. GenerateForWorld
 * resets the counters and turns generation on. FixedUpdate then calls createNewTriangle until
 * numberTriangle reaches the world's level count, and ClearTriangles stops it and destroys the
 * chain through its first tile. The first call places the root tile at this object; each later
 * call mirrors a tile chosen by the root across one of its mirror points and records the new tile
 * in that tile's nexts array. Each tile gets a visualiser whose state and target scene come from
 * GameControl's stored level data.
 */
using UnityEngine;

public class AnimationLevel : MonoBehaviour
{
    /// <summary>
    /// False until the root tile exists; it picks which branch of createNewTriangle runs.
    /// </summary>
    private bool init;
    public GameObject newTriangle;
    public GameObject triangleVisualiser;
    public int numberTriangleMax = 15;
    private GameObject cameraObject;
    /// <summary>
    /// Starts true so the root tile is made on the first step; afterwards it copies
    /// lastAnimation.animationEnded, holding back the next tile while the last one animates.
    /// </summary>
    private bool animationEnded = true;
    private triangleLevel rootT;
    private MenuAnimationController lastAnimation;
    private bool numberTriangleReached = false;
    /// <summary>
    /// Index of the next level to fetch in the world's list, which is also the number of tiles
    /// placed so far.
    /// </summary>
    private int numberTriangle = 0;
    /// <summary>
    /// Number printed on a tile's label; the root branch raises it without printing, so the tile
    /// for index 1 shows 2.
    /// </summary>
    private int numLevel = 1;
    private int worldLoaded = -1;
    private GameObject firstTriangle;
    private bool generate = false;
    private Color worldColor;
    /// <summary>
    /// True when the last placed tile's level was passed: an unpassed level right after a passed
    /// one is shown as current, and later unpassed ones as not finished.
    /// </summary>
    private bool previousLevelPassed = false;
    // Start is called before the first frame update
    void Start()
    {
        cameraObject = Camera.main.gameObject;
    }

    public void createNewTriangle()
    {
        if (!init)
        {
            print("init");
            GameObject tri = Instantiate(newTriangle, transform.position, newTriangle.transform.rotation, transform);
            firstTriangle = tri;
            GameObject triangleVisualise = Instantiate(triangleVisualiser, transform.position, triangleVisualiser.transform.rotation, tri.transform);
            Debug.Log("fetching level: " + numberTriangle + " for world " + worldLoaded);
            // getLevel maps world 0 to 3 and the position in that world's list to the stats stored
            // for that build index.
            LevelData levelData = GameControl.control.getLevel(worldLoaded, numberTriangle);
            Debug.Log("Level fetched " + numberTriangle);
            // The root tile is shown either finished or current, never as not finished.
            if (levelData.passed)
            {
                triangleVisualise.GetComponent<TriangleVisualiser>().finishedState(worldColor);
                triangleVisualise.GetComponent<TriangleVisualiser>().sceneToLoad = levelData.id;
                previousLevelPassed = true;
            }
            else
            {
                triangleVisualise.GetComponent<TriangleVisualiser>().currentState();
                triangleVisualise.GetComponent<TriangleVisualiser>().sceneToLoad = levelData.id;
                previousLevelPassed = false;
            }

            rootT = tri.GetComponent<triangleLevel>();
            init = true;
            numLevel++;
            numberTriangle++;
        }
        else
        {
            triangleLevel tri = rootT.getNextTriangle();
            int miror = tri.getMirorPoint();
            // The target is the tile's position reflected through the mirror point, 2m − p; a tile
            // at (0,0,0) with its mirror point at (1,0,0) gives (2,0,0). The ray runs from the
            // camera toward that point.
            Debug.DrawRay(cameraObject.transform.position, -tri.transform.position + 2 * tri.mirorPoint[miror].transform.position - cameraObject.transform.position, Color.red, 1.0f);
            // Only bit 13 is set, so the raycast checks layer 13 alone; any hit there cancels this
            // tile for this step.
            int layermask = 1 << 13;
            if (!Physics.Raycast(cameraObject.transform.position, -tri.transform.position + 2 * tri.mirorPoint[miror].transform.position - cameraObject.transform.position, Mathf.Infinity, layermask))
            {
                Debug.DrawRay(cameraObject.transform.position, -tri.transform.position + 2 * tri.mirorPoint[miror].transform.position - cameraObject.transform.position, Color.blue, 1.0f);
                // Spawned as a child of tri, then moved to the reflected point and turned 60
                // degrees about Y.
                GameObject newT = Instantiate(newTriangle, tri.transform.position, tri.transform.rotation, tri.transform);
                newT.transform.position = -tri.transform.position + 2 * tri.mirorPoint[miror].transform.position;
                newT.transform.Rotate(new Vector3(0, 60, 0));
                GameObject triangleVisualise = Instantiate(triangleVisualiser, tri.transform.position, tri.transform.rotation, tri.mirorPoint[miror].transform);

                Debug.Log("fetching level: " + numberTriangle + " for world " + worldLoaded);
                LevelData levelData = GameControl.control.getLevel(worldLoaded, numberTriangle);
                Debug.Log("Level fetched " + numberTriangle);
                if (levelData.passed)
                {
                    triangleVisualise.GetComponent<TriangleVisualiser>().finishedState(worldColor);
                    triangleVisualise.GetComponent<TriangleVisualiser>().sceneToLoad = levelData.id;
                    previousLevelPassed = true;
                }
                else if (previousLevelPassed)
                {
                    triangleVisualise.GetComponent<TriangleVisualiser>().currentState();
                    triangleVisualise.GetComponent<TriangleVisualiser>().sceneToLoad = levelData.id;
                    previousLevelPassed = false;
                }
                else
                {
                    triangleVisualise.GetComponent<TriangleVisualiser>().notFinishedState();
                    previousLevelPassed = false;
                }


                triangleVisualise.transform.Rotate(90, -44, 0f);
                // Kept so FixedUpdate can poll its animationEnded flag before it makes the next
                // tile.
                lastAnimation = tri.mirorPoint[miror];
                lastAnimation.animate();
                TextMesh text = triangleVisualise.GetComponentInChildren<TextMesh>();
                text.text = numLevel.ToString();
                numLevel++;
                triangleLevel newTriangleLevelComponent = newT.GetComponent<triangleLevel>();
                // The branch before miror, with miror 0 wrapping to 2.
                newTriangleLevelComponent.father = (miror + 2) % 3;
                newTriangleLevelComponent.direction = miror;
                // Records the new tile in the parent's slot for the mirror point it was built
                // across.
                tri.nexts[miror] = newT.GetComponent<triangleLevel>();
                // Raised only when a tile was placed, so a blocked ray retries the same level
                // index on a later step.
                numberTriangle++;

            }
            else
            {
                // The next fixed step tries another spot, so a map with no free spot stays as it is.
            }

        }

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (generate)
        {
            // The non-short-circuit & still evaluates both flags and gives the same result as &&.
            if (!numberTriangleReached & animationEnded)
            {
                createNewTriangle();
                // A world with 5 levels stops after its fifth tile, when numberTriangle reaches 5.
                if (numberTriangle >= numberTriangleMax)
                {
                    numberTriangleReached = true;
                }
            }
            // lastAnimation is null until the first mirrored tile exists. The empty catch then
            // leaves animationEnded unchanged (true), so generation goes on.
            try
            {

                animationEnded = lastAnimation.animationEnded;
            }
            catch
            {

            }
        }
    }

    public void GenerateForWorld(int world)
    {
        this.worldLoaded = world;
        this.worldColor = GameControl.control.getColorForWorld(worldLoaded);
        // Caps the chain at the world's level count, 5 with the default lists.
        this.numberTriangleMax = GameControl.control.getLevelsForWorld(world).Count;
        this.numberTriangle = 0;
        this.numLevel = 1;
        this.numberTriangleReached = false;
        this.animationEnded = true;
        this.init = false;
        this.generate = true;
    }

    public void ClearTriangles()
    {
        this.generate = false;
        this.numberTriangle = 0;
        this.numLevel = 1;
        this.numberTriangleReached = false;
        this.animationEnded = true;
        this.init = false;
        this.lastAnimation = null;
        // Each mirrored tile is a child of its parent tile, so destroying the root takes the whole
        // chain with it.
        Destroy(firstTriangle);
    }
}
