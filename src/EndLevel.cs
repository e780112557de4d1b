/*
 * Ends the level on contact: a collision with an object tagged PlayerGroup sends it EndLevel with
 * sceneToLoad through IPlayerMessageTarget. The light hooks trigger nothing: Lighted ignores light
 * at or above lightTreshold and passes weaker light to an empty Nighted.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EndLevel : LightObject
{
    public int sceneToLoad;

    public int lightTreshold;

    public bool lastLevel;


    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "PlayerGroup")
        {
            Debug.Log("Reached end of level");

            if (lastLevel)
            {
            }
            ExecuteEvents.Execute<IPlayerMessageTarget>(other.gameObject, null, (x, y) => x.EndLevel(sceneToLoad));
        }
    }

    protected override void Lighted(Color color, GameObject emetor, int priority)
    {
        if (priority >= lightTreshold)
        {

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
