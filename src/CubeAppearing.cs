/*
 * Shows its first child only while the light state is LIGHTED with a priority above 0, and hides
 * it otherwise. Update rechecks this every frame, and the Lighted and Nighted hooks do nothing.
 */
using UnityEngine;

public class CubeAppearing : LightObject
{
    private GameObject firstChild;

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        // Entry 0 is this object's own transform, so entry 1 is the first child, and at least one
        // child is required.
        firstChild = gameObject.GetComponentsInChildren<Transform>()[1].gameObject;

        firstChild.SetActive(false);
    }

    void Update()
    {
        if (this.currentLightState == LightObjectState.LIGHTED && this.currentPriority > 0)
        {
            firstChild.SetActive(true);
        }
        else
        {
            firstChild.SetActive(false);
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    protected override void Lighted(Color color, GameObject emetor, int priority)
    {

    }

    protected override void Nighted(Color color, GameObject emetor)
    {

    }
}
