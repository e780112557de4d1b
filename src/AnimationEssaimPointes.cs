/*
 * Animates a swarm of spike children that belongs to a parent enemy. Each physics step the points
 * re-aim at a spot ahead of the enemy's NavMeshAgent motion and jitter along random directions
 * that are re-rolled every half second. When the enemy reports an attack, they turn toward the
 * player's position and rush at it with small per-point offsets. An attack lasts
 * timeToGetBackToPos seconds, after which the enemy is notified that the animation has ended. Once
 * the enemy stops attacking, the points snap back to their starting local positions a single time.
 */
using UnityEngine;
using UnityEngine.AI;

public class AnimationEssaimPointes : MonoBehaviour
{
    public float scaleRandom = 0.5f;
    public float timeToRotate = 0.3f;
    float timeForRandomPos = 0.5f;
    float timing;
    Vector3 realGoal = new Vector3(0, 0, 0);
    bool attackBool = false; 
    bool backToStartPos = false; 
    float timeToGetBackToPos = 1f;

    Vector3[] positionsStart;

    Vector3[] randomDirection;

    Transform[] transformList;

    Vector3[] lookTarget;

    Vector3[] randomAttackPosition;

    Vector3 lookGoalTarget;
    float timerToGetBackToPos = 0f;

    AbstractEnnemi enemy;
    void Start()
    {       
        enemy = GetComponentInParent<AbstractEnnemi>();

        // GetComponentsInChildren includes this transform at index 0, so the setup loop also
        // rescales and turns this object, while the animation loops start at 1.
        transformList = GetComponentsInChildren<Transform>();
        lookTarget = new Vector3[transformList.Length];
        randomDirection = new Vector3[transformList.Length];
        positionsStart = new Vector3[transformList.Length];

        for (int i = 0; i < randomDirection.Length; i++)
        {
            randomDirection[i] = Random.insideUnitSphere;
            // Every look target starts at the NavMeshAgent's current destination.
            lookTarget[i] = enemy.GetComponent<NavMeshAgent>().destination;
            // Each axis of the scale changes by up to scaleRandom in either direction, so points
            // can grow or shrink.
            transformList[i].localScale = transformList[i].localScale + scaleRandom * Random.insideUnitSphere;
            transformList[i].LookAt(lookTarget[i]);
            // The local rest positions recorded here are where the points snap back to after an
            // attack.
            positionsStart[i] = transformList[i].localPosition;
        }
    }

    void animAttack(Vector3 playerPosition)
    {
        // Records the point the swarm rushes toward while attacking.
        realGoal = playerPosition;
        if (timerToGetBackToPos > timeToGetBackToPos)
        {
            timerToGetBackToPos = 0f;
        }
    }
    private void FixedUpdate()
    {
        // The aim point lies 15 times the agent's desired velocity ahead of the enemy; a velocity
        // of (2, 0, 0) puts it 30 units ahead along x.
        lookGoalTarget = enemy.gameObject.transform.position + 15f * enemy.GetComponent<NavMeshAgent>().desiredVelocity;
        timing += Time.deltaTime;
       
        if (attackBool)
        {
            timerToGetBackToPos += Time.deltaTime;
            // An attack lasts one second of physics time. It then clears the goal, tells the enemy
            // the animation has ended, and arms the snap-back.
            if (timerToGetBackToPos > timeToGetBackToPos)
            {
                timerToGetBackToPos = 0f;
                realGoal = Vector3.zero;
                attackBool = false;
                enemy.NotifyEndOfAttackAnimation();
                backToStartPos = false;
            }
        }
        if (enemy.IsAttacking())
        {
           // The player is looked up by name every step, and the aim height is fixed at 1.68
           // whatever the player's height.
           Vector3 playerPosition = GameObject.Find("PlayerGroup").transform.position;
            playerPosition.y = 1.68f;
            animAttack(playerPosition);
            // The offsets, each within 0.3 units, are rolled only when an attack begins, so each
            // point keeps its landing spot for the whole attack. If the enemy is still attacking
            // after the timeout, the next step rolls new offsets and starts another attack.
            if (!attackBool)
            {
                randomAttackPosition = new Vector3[transformList.Length];
                for (int i = 0; i < randomDirection.Length; i++)
                {
                    randomAttackPosition[i] = 0.3f * Random.insideUnitSphere;
                }
            }
            attackBool = true;
        
        }
        if (timing > timeForRandomPos)
        {
            // Subtracting the interval instead of zeroing keeps any leftover time, so re-rolls
            // stay on a steady half-second rhythm.
            timing -= timeForRandomPos;
            for (int i = 0; i < randomDirection.Length; i++)
            {
                // A new direction, turned back when it would take the point beyond 1.2 units.
                randomDirection[i] = Random.insideUnitSphere;
                if ((transformList[i].position + randomDirection[i] - transform.position).magnitude > 1.2f)
                {
                    randomDirection[i] = -randomDirection[i];
                }
            }
        }
        // Points move only while the enemy attacks, or while it patrols unlit; otherwise they hold
        // their last pose.
        if (enemy.IsAttacking() | (!enemy.WasLighted & enemy.IsCurrentStatePatrolState())) 
            {
                for (int i = 1; i < transformList.Length; i++)
                {
                    float speedRotation = 5f;
                    // Each step closes 5·dt of the gap to the aim point, about 10% at a 0.02 s
                    // step. The two jitter lines leave the vertical aim at the point's own height
                    // plus randomDirection.y.
                    lookTarget[i] = lookTarget[i] + speedRotation * Time.deltaTime * (lookGoalTarget - lookTarget[i]);
                    lookTarget[i].y = transformList[i].position.y + 0.5f * randomDirection[i].y;
                    lookTarget[i] = lookTarget[i] + 0.5f * randomDirection[i];  
                    if (!attackBool)
                    {
                        transformList[i].LookAt(lookTarget[i]);

                    }
                    else
                    {
                        transformList[i].LookAt(realGoal);
                    }
                    Vector3 speed = new Vector3(0f, 0f, 0f);

                    if (attackBool)
                    {
                        // Moves 2.5·dt of the remaining gap per step, about 5% at 0.02 s, so
                        // points ease in rather than arriving at a fixed speed.
                        speed = (realGoal + randomAttackPosition[i] - transformList[i].position) * 2.5f * Time.deltaTime;
                    }
                    transformList[i].position += speed;
                }
            }
        // The flag makes the reset run once per idle period instead of pinning the points every
        // step.
        if (!enemy.IsAttacking() & !backToStartPos)
        {
            for (int i = 1; i < transformList.Length; i++)
            {
                transformList[i].localPosition = positionsStart[i];
            }
            backToStartPos = true; 
        }
    }
}
