using UnityEngine;

/// <summary>
/// Shrinks the object in proportion to its remaining life.
/// </summary>
public class LifeTime : MonoBehaviour
{
    public float lifeTime = 15;
    private float maxLife;
    private Vector3 startScale;
    // Start is called before the first frame update
    void Start()
    {
        this.maxLife = lifeTime;
        this.startScale = this.gameObject.transform.localScale;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        this.lifeTime -= Time.deltaTime;
        // Scale falls linearly, so with lifeTime 15 the object is at half size after 7.5 seconds.
        this.gameObject.transform.localScale = (this.lifeTime/this.maxLife)*startScale;
        if (this.lifeTime < 0)
            Destroy(gameObject);
    }
}
