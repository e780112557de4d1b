/*
 * Moves one emitted cube at constant speed toward its current target. When the cube comes within
 * distanceDetection, it asks the owning AnimationCascade for the next checkpoint and adds a random
 * offset of radius dispersion. Init must run before the cube reaches its first target, so that
 * cascade is set.
 */
using UnityEngine;

public class AnimationCubeMoveCascade : MonoBehaviour
{
    private Vector3 targetPosition;
    private Vector3 nextPosition;
    private GameObject cascade;
    private int pos;
    private float dispersion;
    private float distanceDetection = 0.05f;
    private float vit = 2f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Init(GameObject cascade, float scale, float dispersion, float vitesse)
    {
        this.dispersion = dispersion;
        this.transform.localScale = scale * this.transform.localScale;
        this.cascade = cascade;
        this.vit = vitesse;
    }


    public void SetTargetPosition(Vector3 targetPositionController)
    {
        this.targetPosition = targetPositionController + this.dispersion * Random.insideUnitSphere;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if ((targetPosition - this.transform.position).magnitude < this.distanceDetection)
        {
            try
            {
                // pos counts the checkpoints reached, starting at 0, so the first request returns
                // checkpoint 1. Exceptions from the lookup are only logged.
                this.SetTargetPosition(this.cascade.GetComponent<AnimationCascade>().GetNextPos(this.pos, this.gameObject));
                this.pos++;
            }
            catch
            {
                Debug.Log("BugAnimationCubeMoveCascade");
            }
        }
        // The step length is always vit times deltaTime, whatever the remaining distance.
        this.transform.position += this.vit * Time.deltaTime *(targetPosition - this.transform.position).normalized;
    }
}
