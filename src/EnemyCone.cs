/*
 * Controls a cone enemy through two state objects built in Awake. The idle state floats the body
 * with its light and collider off. The rotation state raises the head, spins the light cone and
 * lowers the head again. FixedUpdate runs the current state, and Lighted at or above lightTreshold
 * asks it to start rotating, which idle grants only after timeSleep has passed. Open, Rotate and
 * Close set the Animator bools that EnemyConeSoundManager reads by the same names.
 */
using UnityEngine;


public class EnemyCone : LightObject
{
    public GameObject tete;
    public GameObject coneLum;
    public GameObject corps;
    
    public float amplitudeOpen = 1f;
    public float timeForOpening = 1f;
    public float amplitudeClose = 1f;
    public float timeForClosing = 1f;
    public float vitRotation = 1f;
    public float timeForRotation = 1f;
    public float timeSleep = 1f;
    public float periodFloating = 1f;
    public float vitFloating = 0.1f;
    public int lightTreshold = 1;
    


    Light ennemylight;
    Collider enemyCol;
    Animator enemyAnim;


    float timeFloating;
    public IConeState currentState;
    public ConeIdleState idleState;
    public ConeRotationState rotationState;
 


    private void Awake()
    {

        // The states copy the timing fields here, so changing those fields after Awake does not
        // reach them.
        idleState = new ConeIdleState(this,timeSleep);
        rotationState = new ConeRotationState(this, timeForOpening,timeForClosing,timeForRotation);
    }

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        currentState = idleState;
        ennemylight = coneLum.GetComponent<Light>();
        enemyCol = coneLum.GetComponentInChildren<Collider>();
        enemyAnim = GetComponent<Animator>();
        Colorize();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        currentState.UpdateState();
    }

    public void Rotate(float time)
    {
        enemyAnim.SetBool("opening", false);
        enemyAnim.SetBool("inRotation", true);
        // Turns 360 × dt / timeForRotation degrees each step, so one full turn takes
        // timeForRotation seconds.
        coneLum.transform.Rotate(360 * Time.deltaTime / timeForRotation * new Vector3(0, 1, 0));
    }
    public void Open()
    {
        ennemylight.enabled = true;
        enemyCol.enabled = true;
        enemyAnim.SetBool("started", true);
        enemyAnim.SetBool("closing", false);
        enemyAnim.SetBool("opening", true);
        // The head rises at amplitudeOpen / timeForOpening per second, so it climbs amplitudeOpen
        // over the opening phase.
        tete.transform.position += Time.deltaTime  * (amplitudeOpen / timeForOpening) * new Vector3(0, 1, 0);
    }
    public void Close()
    {
        enemyAnim.SetBool("inRotation", false);
        enemyAnim.SetBool("closing", true);
        tete.transform.position += Time.deltaTime  * (amplitudeClose / timeForClosing)  * new Vector3(0, -1, 0);
    }

    public void Floating()
    {
        
        ennemylight.enabled = false;
        enemyCol.enabled = false;
        timeFloating += Time.deltaTime;
        // Vertical speed follows sin(timeFloating × periodFloating) × vitFloating, so the body
        // bobs up and down within a bounded range.
        float temp = Mathf.Sin(timeFloating * periodFloating );
        transform.position += Time.deltaTime * temp* vitFloating  * new Vector3(0, 1, 0);
    }

    protected override void Lighted(Color color, GameObject emetor, int priority)
    {
        if (priority >= lightTreshold)
        {
            currentState.ToRotationState();
        }
        else
        {
            Nighted(color, emetor);
        }
    }

    protected override void Nighted(Color color, GameObject emetor)
    {
        
    }

}
