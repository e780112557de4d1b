using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sends an expanding ring out from this object. It destroys obstacles it passes and kills the
/// player unless the player is sheltered.
/// </summary>
public class BossWaveGenerator : MonoBehaviour
{

    public enum WaveColor
    {
        CYAN,
        MAGENTA,
        YELLOW,
        WHITE
    }

    /// <summary>
    /// The speed of the wave between 0f and 100f
    /// </summary>
    [Tooltip("The speed of the wave between 0f and 100f")]
    public float waveSpeed;
    private float innerRadius;
    private bool isWaving = false;
    private Color color;

    /// <summary>
    /// The thickness of the wave between 0f and 100f
    /// </summary>
    [Tooltip("The thickness of the wave between 0f and 100f")]
    public float waveThickness;
    public WaveColor waveColor;
     

    //Dictionary with gameObject tag "Obstacle" in keys and their distance from the Generator in values.

    private Dictionary<GameObject, float> distanceFromGeneratorPerGameObjects = new Dictionary<GameObject, float>();
    /// <summary>
    /// This also acts as a floor: the farthest tracked object can raise the range past 80 but can
    /// never lower it.
    /// </summary>
    private float maxGameObjectDistance = 80.0f;
    private GameObject player;
    public bool playerProtected = false;
    public float playerProtectionCooldown;
    private float unProtectPlayerTime = 0.0f;
    /// <summary>
    /// A sheltered player keeps the protection for playerProtectionCooldown seconds after the ring
    /// passes. This flag makes the release happen later in Update.
    /// </summary>
    private bool playerHasToBeUnprotected = false;

    // Variable to modify Ground's material to allow a wave animation on ground 
    private float shaderGraphAnimation = 0;
    private Renderer[] groundRenderer;
    private Renderer[] warningGroundRenderer;

    //Ground and WarningGround for the color of the wave
    public GameObject ground;
    public GameObject warningGround;

    public void TriggerWave()
    {
        isWaving = true;
    }

    public void ProtectPlayer()
    {
        playerProtected = true;
    }

    public void UnProtectPlayer()
    {
        playerProtected = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        foreach (GameObject gObj in GameObject.FindGameObjectsWithTag("Obstacle"))
        {
            // Dictionary.Add throws on a duplicate key, so this only works because each obstacle
            // is listed once.
            distanceFromGeneratorPerGameObjects.Add(gObj, Vector3.Distance(gObj.transform.position, transform.position));

            if (distanceFromGeneratorPerGameObjects[gObj] >= maxGameObjectDistance)
            {
                maxGameObjectDistance = distanceFromGeneratorPerGameObjects[gObj];
            }
        }

        player = GameObject.FindWithTag("PlayerGroup");
        // The player is tracked in the same dictionary, so the hit test below treats the player
        // like any other object.
        distanceFromGeneratorPerGameObjects.Add(player, Vector3.Distance(player.transform.position, transform.position));

        if (distanceFromGeneratorPerGameObjects[player] >= maxGameObjectDistance)
        {
            maxGameObjectDistance = distanceFromGeneratorPerGameObjects[player];
        }

        switch (waveColor)
        {
            case WaveColor.CYAN:     color = Color.cyan;     break;
            case WaveColor.MAGENTA:  color = Color.magenta;  break;
            case WaveColor.YELLOW:   color = Color.yellow;   break;
            case WaveColor.WHITE:    color = Color.white;    break;
        }

        // Caractéristique du material du sol pour l'animation de l'onde sur le sol (partie du code identifique en tout point à celle de l'onde de destruction des cailloux)
        groundRenderer        = ground.GetComponentsInChildren<Renderer>();
        warningGroundRenderer = warningGround.GetComponentsInChildren<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Checked before the isWaving early return, so protection also ends between waves.
        if(Time.time > unProtectPlayerTime && playerHasToBeUnprotected)
        {
            playerHasToBeUnprotected = false;
            UnProtectPlayer();
        }

        if (!isWaving) return;

        // Update distanceFromGeneratorPerGameObjects distances with new ones
        foreach (GameObject gObj in GameObject.FindGameObjectsWithTag("Obstacle"))
        {
            // Obstacles spawned after Start, such as falling rocks, get picked up here on later
            // waves.
            if (distanceFromGeneratorPerGameObjects.ContainsKey(gObj))
            {
                distanceFromGeneratorPerGameObjects[gObj] = Vector3.Distance(gObj.transform.position, transform.position);
            }
            else
            {
                distanceFromGeneratorPerGameObjects.Add(gObj, Vector3.Distance(gObj.transform.position, transform.position));
            }
        }

        distanceFromGeneratorPerGameObjects[player] = Vector3.Distance(player.transform.position, transform.position);
        if (distanceFromGeneratorPerGameObjects[player] >= maxGameObjectDistance)
        {
            maxGameObjectDistance = distanceFromGeneratorPerGameObjects[player];
        }

        innerRadius += waveSpeed * Time.deltaTime;

        //Steps for the wave animation. ShaderGraph needs the radius between 0 to 1.
        shaderGraphAnimation = (innerRadius + waveThickness) / 125.0f;

        foreach (Renderer renderer in groundRenderer)
        {
            renderer.material.SetFloat("Vector1_AB8FDCC3", shaderGraphAnimation); //Update the value to the value wanted.
        }

        foreach (Renderer renderer in warningGroundRenderer)
        {
            // The warning ground runs five times ahead, so it fills up before the wave itself
            // arrives.
            renderer.material.SetFloat("Vector1_AB8FDCC3", shaderGraphAnimation*5.0f); //warningShaderGraphAnimation
        }


        // The keys are copied first because the loop removes destroyed entries from the dictionary
        // it walks.
        foreach (GameObject gObj in new List<GameObject>(distanceFromGeneratorPerGameObjects.Keys))
        {
            // An object is hit when its distance lies in the band (innerRadius, innerRadius +
            // waveThickness].
            if (distanceFromGeneratorPerGameObjects[gObj] >= innerRadius && distanceFromGeneratorPerGameObjects[gObj] - waveThickness < innerRadius)
            {
                if (gObj.tag == "Obstacle")
                {
                    Debug.Log("I'm hurt !", gObj);
                    // Only obstacles below a height of 20 are destroyed, so rocks still falling
                    // high up survive the ring.
                    if (gObj.transform.position.y < 20.0f)
                    {
                        Destroy(gObj);
                        distanceFromGeneratorPerGameObjects.Remove(gObj);
                    }
                }
                if(gObj.tag == "PlayerGroup")
                {
                    // A player above a height of 3, for example mid-jump, is not touched by the
                    // wave.
                    if(gObj.transform.position.y < 3.0f)
                    {
                        if (!playerProtected)
                        {
                            ExecuteEvents.Execute<IPlayerMessageTarget>(
                            player,
                            null,
                            (x, y) => x.YouAreDead(name));
                        }
                        else
                        {
                            // Each pass through the ring pushes the protection end time further
                            // back.
                            unProtectPlayerTime = Time.time + playerProtectionCooldown;
                            playerHasToBeUnprotected = true;
                        }
                    }
                }
                
            }
        }

        // The wave resets once its outer edge reaches the farthest tracked object or 80 units.
        if (innerRadius + waveThickness >= maxGameObjectDistance || innerRadius + waveThickness >= 80.0f)
        {
            innerRadius = 0.0f;
            isWaving = false;
        }
    }
}
