/*
 * Drives a navmesh enemy through three swappable states: patrol around checkpoints, wait in place,
 * and chase the player. Start caches the agent, the object named PlayerGroup and its Animator,
 * copies checkpoint positions from a child ListPos, and begins in patrol. Each FixedUpdate then
 * hands control to the current state object, which calls back into GoToTargetPosition,
 * CheckDistanceToPatrollTarget and SetState. SetState builds a fresh state instance on every call.
 * Collisions raise an attack flag that clears after about one second of fixed updates, or sooner
 * through NotifyEndOfAttackAnimation.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;

public abstract class AbstractEnnemi : LightObject
{
    public enum EnemiStates { STAY_POSITION_STATE, CHASE_PLAYER_STATE, PATROL_STATE};
    protected NavMeshAgent navMeshAgent;
    protected GameObject player;
    protected Vector3[] patrolCheckpoints;
    protected Transform currentPosition;
    protected Vector3 currentPatrolTarget;

    protected bool attackBool;

    public string displayedName="Ennemi basique";
    public float speed =1f;
    public float precision = 1f;
    public float seekTime = 1.5f;

    protected int indexCurrentPatrollTarget;

    protected IEnnemiState currentState;
    protected EnnemiStayPositionState stayPositionState;
    protected EnnemiPatrollState patrollState;
    protected EnnemiChasePlayerState chaseState;


    private Animator playerAnimator;

    private float attackTime;






    // Start is called before the first frame update
    protected virtual void Start()
    {
        base.Start();
        navMeshAgent = GetComponent<NavMeshAgent>();
        player = GameObject.Find("PlayerGroup");
        currentPosition = GetComponent<Transform>();
        playerAnimator = player.GetComponent<Animator>();
        indexCurrentPatrollTarget = 0;    
        navMeshAgent.speed = speed;
        // The patrol state is created before the checkpoint array exists. It only reads the
        // checkpoints once FixedUpdate runs, and Start has filled them by then.
        SetState(EnemiStates.PATROL_STATE);
        // Positions are copied as Vector3 values, so moving a checkpoint transform later does not
        // change the route. A child ListPos with at least one entry is required, because index 0
        // is read below.
        Transform[] trans = GetComponentInChildren<ListPos>().GetListPos();
        patrolCheckpoints = new Vector3[trans.Length];
        int index = 0;
        foreach(Transform patrolCheckpoint in trans)
        {
            patrolCheckpoints[index] = patrolCheckpoint.position;
            index++;
        }
        currentPatrolTarget = patrolCheckpoints[0];
        Colorize();
    }

    public bool IsAttacking(){
        return attackBool;
    }

    public void NotifyEndOfAttackAnimation(){
        attackBool = false;
    }

    /// <summary>
    /// check if the currentState is the PatrollState
    /// </summary>
    public bool IsCurrentStatePatrolState()
    {
        return currentState is EnnemiPatrollState;
    }

    public void SetState(EnemiStates state)
    {
        switch (state)
        {
            case EnemiStates.STAY_POSITION_STATE:
                currentState = new EnnemiStayPositionState(this, seekTime);
                break;
            case EnemiStates.CHASE_PLAYER_STATE:
                currentState = new EnnemiChasePlayerState(this, player);
                break;
            case EnemiStates.PATROL_STATE:
                currentState = new EnnemiPatrollState(this);
                break;
            default:
                break;
        }
    }

    public void GoToTargetPosition(Vector3 targetPostion)
    {
        navMeshAgent.destination = targetPostion; 
    }

    public void GoToTargetPosition()
    {
        navMeshAgent.destination = currentPatrolTarget;
    }

    public void CheckDistanceToPatrollTarget()
    {
        if (patrolCheckpoints.Length > 1)
        {
            // Example: with three checkpoints and index 2, coming within precision of the target
            // wraps the index to (2+1)%3 = 0, back to the first point.
            if ((currentPosition.position - currentPatrolTarget).magnitude < precision)
            {
                indexCurrentPatrollTarget = (indexCurrentPatrollTarget + 1) % (patrolCheckpoints.Length);
                currentPatrolTarget = patrolCheckpoints[indexCurrentPatrollTarget];
            }
        }
        else
        {
            // A single checkpoint gives nothing to cycle through. The enemy holds that point and
            // asks the current state to switch to waiting; the stay state later returns it to
            // patrol, and the cycle repeats.
            currentPatrolTarget = patrolCheckpoints[0];
            currentState.ToStayPositionState();
        }
    }

    protected override void FixedUpdate()
    {
        
        base.FixedUpdate();
        
        currentState.UpdateState();
        currentPosition = GetComponent<Transform>();

        // attackTime accumulates Time.deltaTime, which inside FixedUpdate is the fixed step, so
        // the flag clears after roughly one second of simulation.
        if(attackBool){
            print("attacking");
            attackTime += Time.deltaTime;
            if(attackTime >= 1f){
                print("stop attack");
                attackBool = false;
                attackTime = 0;
            }
        }
    }

    void Attack(Collision col)
    {
        // Any collision sets the attack flag, whatever was hit; only the tag and dead check below
        // limit the kill message.
        attackBool = true;
        Debug.Log(name + " entered in collision with " + col.gameObject.name);

        if (col.gameObject.tag == "PlayerGroup" && !playerAnimator.GetBool("dead"))
        {
            // ExecuteEvents delivers YouAreDead, carrying this enemy's name, to
            // IPlayerMessageTarget handlers on the collided object. The dead check reads the
            // cached player's Animator, not the collided object's.
            ExecuteEvents.Execute<IPlayerMessageTarget>(col.gameObject, null, (x, y) => x.YouAreDead(name));
            return;
        }

        
    }
    void OnCollisionEnter(Collision col)
    {

        Attack(col);

    }
}
