/*
 * Defines the cone's two-state cycle. Idle counts time while floating and accepts a rotation
 * request only after sleepTime, then resets its count. Rotation runs opening, spinning and closing
 * in turn on one timer, then hands back to idle and rearms itself for the next cycle. Both states
 * switch by assigning the cone's shared currentState to the instances the cone holds.
 */
using UnityEngine;

public interface IConeState
{
    void UpdateState();

    void ToIdleState();
    void ToRotationState();
}

public class ConeIdleState : IConeState
{
    EnemyCone cone;
    float sleepTime;
    float timing;

    public ConeIdleState(EnemyCone cone, float time)
    {
        this.cone = cone;
        this.sleepTime = time;
    }
    public void UpdateState()
    {
        timing += Time.deltaTime;
        this.cone.Floating();
    }
    public void ToIdleState()
    {
        cone.currentState = cone.idleState;
    }
    public void ToRotationState()
    {
        if (timing > sleepTime)
        {
            timing = 0;
            cone.currentState = cone.rotationState;
        }
    }
}
public class ConeRotationState : IConeState
{
    float timing;
    float timeForOpening;
    float timeForClosing;
    float timeForRotation;
    float vit;
    bool opening;
    bool closing;
    bool rotation;
    EnemyCone cone;


    public ConeRotationState(EnemyCone cone, float timeForOpening, float timeForClosing, float timeForRotation)
    {
        this.cone = cone;
        this.timeForClosing = timeForClosing;
        this.timeForOpening = timeForOpening;
        this.timeForRotation = timeForRotation;
        opening = true;
    }
    public void UpdateState()
    {
        timing += Time.deltaTime;
        if (opening)
        {
            cone.Open();
            if (timing > timeForOpening)
            {
                opening = false;
                // Leftover time carries into the next phase, and the checks run in sequence, so
                // the next phase starts in the same step. With timeForOpening 1 and a 0.02 s step,
                // timing 1.02 becomes 0.02 and spinning begins at once.
                timing -= timeForOpening;
                rotation = true;
            }
        }
        if (rotation)
        {
            cone.Rotate(timing);
            if (timing > timeForRotation)
            {
                rotation = false;
                timing -= timeForRotation;
                closing = true;
            }
        }
        if (closing)
        {
            cone.Close();
            if (timing > timeForClosing)
            {
                closing = false;
                timing -= timeForClosing;
            }
        }
        if (!opening & !rotation & !closing)
        {
            ToIdleState();
        }
    }
    public void ToIdleState()
    {
        cone.currentState = cone.idleState;
        // Resetting opening here lets the next rotation request start again from the opening
        // phase.
        timing = 0;
        opening = true;
    }
    public void ToRotationState()
    {
        cone.currentState = cone.rotationState;
    }
}
