using UnityEngine;

public class AnimationApparition : MonoBehaviour
{
    public float timeToScaleUp = 1f;
    private float timer;
    private Vector3 initialScale;
    // Start is called before the first frame update
    void Start()
    {
        this.initialScale = this.transform.localScale;
        // Starts invisible and grows linearly to its scene scale over timeToScaleUp seconds.
        this.transform.localScale = Vector3.zero;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (this.timer < this.timeToScaleUp)
        {
            this.timer += Time.deltaTime;
            this.transform.localScale = Vector3.Lerp(Vector3.zero, initialScale, timer / this.timeToScaleUp);
        }
    }
}
