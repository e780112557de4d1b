/*
 * Animates the player's body parts from the state of the parent PlayerController, which it polls
 * every physics step. While the player is alive, child parts trail behind the parent Rigidbody's
 * velocity in the horizontal plane. On the step that death begins, it picks a random direction for
 * each part and records the parts' positions. For timeDeadStay the parts then fly apart and shrink
 * to nothing. During rebirth, once half of timeDeadRebirth has passed, the parts are put back and
 * regrown. NowAlive starts a 0.1 s delay, and at its end movement is handed back to the
 * controller.
 */
using UnityEngine;

public class AnimationPlayer : MonoBehaviour {

    private Rigidbody rb;
    private Transform[] transformList;
    public float bodyspeed = 0.05f;
    private Vector3 goalPosition;
    /// <summary>
    /// Holds one random unit-sphere direction per part, chosen when death begins; only slots 1 to 4
    /// are used.
    /// </summary>
    private Vector3[] randomDirectionDeath = new Vector3[6];
    public float speedDeathExplosion = 3;
    private bool death;
    private float deathTimer = 0;
    private float rebirthTimer = 0;
    /// <summary>
    /// Holds the scales captured once in Start, which rebirth restores and scales from.
    /// </summary>
    private Vector3[] oldScale = new Vector3[6];
    /// <summary>
    /// Holds the local positions saved on the step death begins, so rebirth can put the parts back
    /// where they were.
    /// </summary>
    private Vector3[] oldPos = new Vector3[6];
    private float timeDeadStay = 0;
    private float timeDeadRebirth = 0;
    public PlayerController playerController;
    private Vector3 randomRotation;
    private bool dead;
    private bool nowAlive;
    private float nowAliveTimer;
    public Transform head;
    private Renderer headRenderer;
    /// <summary>
    /// Makes the restore of position and scale run once per rebirth; it is cleared again on every
    /// step of the stay phase.
    /// </summary>
    private bool corpseReScaled;

    // Use this for initialization
    private void Start () {
        playerController = GetComponentInParent<PlayerController>();
        timeDeadStay = playerController.GetTimeDeadStay();
        timeDeadRebirth = playerController.GetTimeDeadReBirth();
        rb = GetComponentInParent<Rigidbody>();
        // GetComponentsInChildren includes this object's own transform at index 0, so the loops
        // that start at 1 touch only the parts below it.
        transformList = GetComponentsInChildren<Transform>();
        goalPosition = -rb.velocity;
        for (int i = 1; i < 5; i++)
        {
            oldScale[i] = transformList[i].localScale;
        }
        Transform[] allTransforms = GetComponentsInChildren<Transform>();
        foreach (Transform tr in allTransforms)
        {
            // If no child is named "Tete", headRenderer stays null; if several are, the last one
            // found wins.
            if (tr.gameObject.name == "Tete")
            {
                head = tr;
                headRenderer = head.GetComponent<Renderer>();
            }
        }
        nowAliveTimer = 0;
    }

    public void setHeadColor(Color col)
    {
        headRenderer.material.SetColor("_EmissionColor", col);
    }
    public Color getHeadColor()
    {
        return (headRenderer.material.GetColor("_EmissionColor"));
    }

    // Update is called once per frame
    private void FixedUpdate () {

        // Because death still holds last step's value here, this block runs only on the first step
        // IsDead reports true.
        if (!death & playerController.IsDead())
        {
            for (int i = 1; i < 5; i++)
            {
                randomDirectionDeath[i] = Random.insideUnitSphere;
                oldPos[i] = transformList[i].localPosition;
            }
            rebirthTimer = 0;
        }
        death = playerController.IsDead();

        if (death)
        {
            deathTimer = playerController.GetDeathTimer();
            // In the stay phase the scale falls linearly with the controller's death timer: with
            // timeDeadStay 1 and deathTimer 0.25, each part is at 0.75 of its saved scale.
            if(deathTimer < timeDeadStay)
            {
                for (int i = 1; i < 5; i++)
                {
                    transformList[i].localPosition += speedDeathExplosion * Time.deltaTime * randomDirectionDeath[i];
                    transformList[i].Rotate(Time.deltaTime * randomDirectionDeath[i]);
                    transformList[i].transform.localScale = (1 - deathTimer/timeDeadStay)* oldScale[i];
                }
                corpseReScaled = false;
            }
            else
            {
                if (playerController.IsRebirthing())
                {
                    rebirthTimer += Time.deltaTime;

                    // Nothing is shown in the first half of rebirth, because the stay phase has
                    // already shrunk the parts to zero.
                    if (rebirthTimer >= timeDeadRebirth/2f)
                    { 
                       if (!corpseReScaled)
                        {
                            for (int i = 1; i < 5; i++)
                            {
                                transformList[i].transform.localScale = oldScale[i];
                                transformList[i].localPosition = oldPos[i];
                            }
                            corpseReScaled = true;
                        }

                        for (int i = 1; i < 5; i++)
                        {
                            // The scale grows from 0 at half of timeDeadRebirth to full at
                            // timeDeadRebirth: with timeDeadRebirth 1 and rebirthTimer 0.75, the
                            // factor is (1.5 - 1) / 1 = 0.5.
                            transformList[i].transform.localScale = (2 * rebirthTimer - timeDeadRebirth) / timeDeadRebirth * oldScale[i];
                        }
                    }
                }
            }
        }
        else
        {
            goalPosition = bodyspeed * rb.velocity;
            for (int i = 5; i > 0; i--)
            {
                // Part i is steered until localPosition / i equals the goal, so it settles at i
                // times the goal. With bodyspeed 0.05 and velocity (4,0,0) the goal is (0.2,0,0),
                // and part 3 heads for (0.6,0,0).
                float magn = (goalPosition - transformList[i].localPosition / i).magnitude;
                // The step speed grows with the square of the distance: a gap of 0.5 gives 0.5 +
                // 2² = 4.5.
                float multi = 0.5f + Mathf.Pow(4 * magn, 2);
                Vector3 displacement = multi * i * Time.deltaTime * (goalPosition - transformList[i].localPosition / i).normalized;
                // The vertical part of the step is removed, so parts move only in x and z.
                transformList[i].localPosition += displacement - new Vector3(0,displacement.y,0);
            }
                 
        }

        if (dead)
        {
            deathTimer = playerController.GetDeathTimer();
        }
        // StopDeath clears the dead flag set by Death once the controller's death timer reaches 1
        // second.
        if (playerController.GetDeathTimer() >= 1)
        {
            StopDeath();
        }

        //timer
        if (nowAlive)
        {
            nowAliveTimer += Time.deltaTime;
            // NowAlive is called from PlayerController.YouAreRebirthing. After 0.1 s this gives
            // movement back, which YouAreDead had taken away.
            if (nowAliveTimer >= 0.1f)
            {
                nowAlive = false;
                nowAliveTimer = 0;
                GetComponentInParent<PlayerController>().AllowMovement();
            }
        }
    }

    public void Death()
    {
        dead = true;
    }

    public void StopDeath()
    {
        dead = false;
    }

    public void NowAlive()
    {
        nowAlive = true;
    }

    //for animation states
    public Quaternion GetRotation(Transform transf)
    {
        // Returns and sets world-space rotation, not local rotation.
        return transf.rotation;
    }

    public void SetRotation(Transform transf, Quaternion rota)
    {
        transf.rotation = rota;
    }
}
