/*
 * Hides its first child while the light state is LIGHTED, at any priority, and shows it otherwise,
 * rechecked every frame. The light hooks do nothing.
 */
using UnityEngine;

public class CubeDisappearing : LightObject
{
    private GameObject firstChild;
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        // Entry 0 is this object's own transform, so entry 1 is the first child; at least one
        // child must exist.
        firstChild = gameObject.GetComponentsInChildren<Transform>()[1].gameObject;

        firstChild.SetActive(true);
    }

    protected void Update()
    {

        if (this.currentLightState == LightObjectState.LIGHTED)
        {
            firstChild.SetActive(false);
        }
        else
        {
            firstChild.SetActive(true);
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
