using UnityEngine;

/// <summary>
/// Data holder only. It exposes goalScale, and its Start and Update do nothing.
/// </summary>
public class musicVisualiserCubeDisplayer : MonoBehaviour
{
    public Vector3 goalScale;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
