/*
 * Fades the renderer's colour toward goalCol over responseTime seconds after changeCol sets a new
 * goal.
 */
using UnityEngine;

public class MusicVisualiserCubeController : MonoBehaviour
{
    private Renderer _rend;
    public float responseTime = 0.5f;
    public Color goalCol = Color.black;
    private float timer;
    private Color lastCol = Color.black;
    // Start is called before the first frame update
    void Start()
    {
        _rend = GetComponent<Renderer>();
    }

    public void changeCol(Color newCol)
    {
        if (goalCol != newCol)
        {
            this.timer = 0;
            // The fade restarts from the previous goal, not from the colour currently shown.
            // Calling again with the same colour does not restart it.
            lastCol = goalCol;
            goalCol = newCol;
        }

    }

    void FixedUpdate()
    {
        if(timer < responseTime)
        {
            timer += Time.deltaTime;
            // Lerp clamps t, so the last step lands exactly on goalCol.
            this._rend.material.color = Color.Lerp(lastCol, goalCol, timer/responseTime);

        }
        
    }
}
