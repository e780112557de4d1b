/*
 * Moves the player from the input axes and runs its death and rebirth cycle. YouAreDead stops
 * movement, switches off the aura lights and every child collider, notifies AnimationPlayer and
 * counts the death. FixedUpdate then holds the body still for timeDeadStay and glides it straight
 * to the current checkpoint. Arrival calls YouAreRebirthing, and after timeDeathReBirth
 * YouAreNoLongerDead restores everything. AnimationPlayer reads this state through IsDead,
 * IsRebirthing and GetDeathTimer, and it calls AllowMovement again.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour, IPlayerMessageTarget
{
    /// <summary>
    /// Copied from speed in Start, so changing speed later changes the input gain but not this
    /// clamp.
    /// </summary>
    private float absMaximalSpeedMovement;
    public float speed = 2f;                                 // Suggested value at start : 2f
    public float timeDeadStay = 1f;
    public float timeDeathReBirth = 1f;
    private Rigidbody rb;
    private Animator anim;
    private bool death;
    private bool rebirth;
    private float deathTimer;
    private float rebirthTimer;
    private Animator animForDeadSound;
    protected NavMeshAgent agent;
    protected CheckpointManager checkPointManager;
    private Vector3 wantedPosition;
    private bool movementAllowed;
    /// <summary>
    /// Added to the input-driven velocity before clamping, so the offset cannot push the total past
    /// the starting speed.
    /// </summary>
    public SpeedOffset speedOffset;
    private Light[] playerLights;
    private Collider[] playerCols;
    private float speedAdaptedToDistanceWhenDead;

    /// <summary>
    /// Structure that holds the offset in speed we want, whatever the SPEED value is (i.e., only offset over SPEED).
    /// </summary>
    public struct SpeedOffset
    {
        public float Horizontal
        {
            get;
            set;
        }

        public float Vertical
        {
            get;
            set;
        }
    }

    // Use this for initialization
    protected virtual void Start()
    {
        absMaximalSpeedMovement = speed;

        speedOffset.Horizontal = 0f;
        speedOffset.Vertical = 0f;

        movementAllowed = true;

        // RenderSettings is global, so this switches off ambient and reflection light for the
        // whole scene.
        RenderSettings.ambientIntensity = 0.0f;
        RenderSettings.reflectionIntensity = 0.0f;

        rb = GetComponent<Rigidbody>();
        animForDeadSound = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        checkPointManager = GetComponent<CheckpointManager>();

        deathTimer = 0;
        rebirthTimer = 0;

        playerLights = GetComponentsInChildren<Light>();
        playerCols= GetComponentsInChildren<Collider>();
    }

    protected virtual void FixedUpdate()
    {
        if (death)
        {
            deathTimer += Time.deltaTime;
            if(deathTimer < timeDeadStay)
            {
                rb.velocity = new Vector3(0, 0, 0);
                // The glide speed is the distance to the current checkpoint clamped to [speed, 10].
                // With speed 2: a distance of 25 gives 10, and a distance of 1 gives 2.
                speedAdaptedToDistanceWhenDead = Mathf.Clamp(Vector3.Distance(rb.transform.position, checkPointManager.currentCheckpoint), speed, 10);
                Debug.Log(speedAdaptedToDistanceWhenDead);
            }
            else
            {
                // The agent stays disabled for the glide so that direct position writes are not
                // overridden; YouAreNoLongerDead enables it again.
                agent.enabled = false;
                wantedPosition = checkPointManager.currentCheckpoint;
                // The checkpoint's death() is called on every step of the glide, not just once.
                checkPointManager.currentCheckPointScript.death();
                //mise en pause du deplacement du player par RB puis progressif par position 
                rb.transform.position = Vector3.MoveTowards(rb.transform.position,wantedPosition, speedAdaptedToDistanceWhenDead * Time.deltaTime);

                if (Vector3.Distance(rb.transform.position,checkPointManager.currentCheckpoint) < 0.05f) // attention ca peut trop aller vite en fonction de la speed
                {
                    // Both calls repeat on every step the body stays within range. rebirthTimer
                    // keeps counting from the first arrival.
                    YouAreRebirthing();
                    checkPointManager.currentCheckPointScript.rebirthStart();
                }
                if (rebirth)
                {
                    rebirthTimer += Time.deltaTime;
                    if (rebirthTimer > timeDeathReBirth)
                    {
                        YouAreNoLongerDead();
                        checkPointManager.currentCheckPointScript.rebirthEnd();
                    }

                }
            }
        }

        // Movement has already been turned off by YouAreDead, and AnimationPlayer turns it on
        // again 0.1 s after NowAlive.
        if (movementAllowed)
        {
            // The Vertical axis drives world x and the negated Horizontal axis drives z. With
            // speed 2, Vertical 1 and speedOffset.Vertical 1, x is 3, clamped to 2.
            rb.velocity = new Vector3(
                Mathf.Clamp(speed * Input.GetAxis("Vertical") + speedOffset.Vertical, - absMaximalSpeedMovement, absMaximalSpeedMovement),
                0,
                Mathf.Clamp(-speed * Input.GetAxis("Horizontal") + speedOffset.Horizontal, -absMaximalSpeedMovement, absMaximalSpeedMovement)
            );
        }
    }

    public void YouAreDead(string killer)
    {

        NoLongerAllowMovement();

        foreach(Light curplayerlight in playerLights)
        {
            if(curplayerlight.gameObject.name == "PlayerLightAura")
            {
                curplayerlight.enabled =false;
            }
        }
        // Every collider below this object, and this object's own, is disabled so nothing can
        // touch the dead player.
        foreach (Collider curplayercol in playerCols)
        {
                curplayercol.enabled = false;
        }

        AnimationPlayer anim = GetComponentInChildren<AnimationPlayer>();
        anim.Death();

        // Adds one to the death count of GameControl's current level record.
        GameControl.control.currentLevel.deaths += 1;

        death = true;
        animForDeadSound.SetBool("dead", true);
        Debug.LogWarning("Player has died. He was killed by " + killer + ".");

    }

    public void YouAreRebirthing()
    {
        rebirth = true;
        rb.velocity = new Vector3(0, 0, 0);
        AnimationPlayer anim = GetComponentInChildren<AnimationPlayer>();
        anim.NowAlive();

    }

    /// <summary>
    /// Resets the timers and flags so the next death starts from zero. It also re-arms the death
    /// sound in PlayerGroupSoundManager.
    /// </summary>
    public void YouAreNoLongerDead()
    {
        rb.velocity = new Vector3(0, 0, 0);
        death = false;
        rebirth = false;
        animForDeadSound.SetBool("dead", false);
        GetComponent<PlayerGroupSoundManager>().ResetSoundEffects();
        deathTimer = 0;
        rebirthTimer = 0;
        agent.enabled = true;
        foreach (Light curplayerlight in playerLights)
        {
            if (curplayerlight.gameObject.name == "PlayerLightAura")
            {
                curplayerlight.enabled = true;
            }
        }
        foreach (Collider curplayercol in playerCols)
        {
                curplayercol.enabled = true;
        }
    }

    public void EndLevel(int sceneToLoad)
    {
        // The build index of the scene being left is stored as lastLevel once the progress has
        // been saved.
        int level = SceneManager.GetActiveScene().buildIndex;
        Debug.Log("Level " + level + " finished.");
        GameControl.control.currentLevel.passed = true;
        GameControl.control.PersistLevel();
        GameControl.control.Save();
        GameControl.control.lastLevel = level;
        //set before Loaded to transmit informations about level done !
        SceneManager.LoadScene(1);
    }

    public void AllowMovement()
    {
        movementAllowed = true;
    }
    public void NoLongerAllowMovement()
    {
        movementAllowed = false;
        rb.velocity = new Vector3(0, 0, 0);
    }
    public bool IsDead()
    {
        return death;
    }
    public bool IsRebirthing()
    {
        return rebirth;
    }
    public float GetDeathTimer()
    {
        return deathTimer;
    }
    public float GetTimeDeadStay()
    {
        return timeDeadStay;
    }
    public float GetTimeDeadReBirth()
    {
        return timeDeathReBirth;
    }

}
