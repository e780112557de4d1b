/*
 * Expands a coloured ring outward from this object and lights each LightObject whose distance
 * falls inside the ring's band. Start caches the LightObjects and maps the enum to a Color. Update
 * advances the ring only while isWaving is set, by E or TriggerWave. UpdateWave grows innerRadius,
 * lights objects in the band, tracks the farthest distance, and resets once the outer edge passes
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaveGenerator : MonoBehaviour
{
    public enum WaveColor {CYAN, MAGENTA, YELLOW, WHITE }

    [Tooltip("The speed of the wave between 0f and 10f")]
    public float waveSpeed;
    
    [Tooltip("The thickness of the wave between 0f and 10f")]
    public float waveThickness;
    public WaveColor waveColor;

    private List<LightObject> lightObjects;
    /// <summary>
    /// Farthest LightObject distance seen so far. It starts at 0 and only grows, even across waves.
    /// </summary>
    private float maxDistanceFromGenerator;

    private float innerRadius;
    /// <summary>
    /// Caps for the inspector values, applied in UpdateWave. Larger inputs behave as 10.
    /// </summary>
    private float maxWaveSpeed = 10f, maxWaveThickness = 10f;
    private bool isWaving;
    private Color color;

    private void Start()
    {
        // Captured once, so LightObjects created after Start are never reached by a wave.
        lightObjects = new List<LightObject>(FindObjectsOfType<LightObject>());
        switch(waveColor)
        {
            case WaveColor.CYAN:
                color = Color.cyan;
                break;
            case WaveColor.MAGENTA:
                color = Color.magenta;
                break;
            case WaveColor.YELLOW:
                color = Color.yellow;
                break;
            case WaveColor.WHITE:
                color = Color.white;
                break;
        }
    }
    private void Update()
    {
        // GetKey is true on every held frame, so holding E starts a new wave on the frame after
        // one ends.
        if(Input.GetKey(KeyCode.E))
        {
            TriggerWave();
        }
        if(!isWaving)
        {
            return;
        }
        UpdateWave();
    }


    /// <summary>
    /// Triggers a wave. The wave is done when
    /// <value>innerRadius</value> and <value>thickness</value> are greater
    /// than the distance between the generator and the most
    /// distant LightObject
    /// </summary>
    public void TriggerWave()
    {
        isWaving = true;
    }

    private void UpdateWave()
    {
        innerRadius += Mathf.Min(waveSpeed, maxWaveSpeed) * Time.deltaTime;
        // Iterating backwards keeps RemoveAt of destroyed entries from skipping the next element.
        for (int i = lightObjects.Count - 1; i >= 0; i--)
        {
            if(lightObjects[i] == null)
            {
                lightObjects.RemoveAt(i);
                continue;
            }

            float distance = Vector3.Distance(lightObjects[i].transform.position, transform.position);

            //We verify if the current object is in the wave
            if (distance >= innerRadius && distance - Mathf.Min(waveThickness, maxWaveThickness) < innerRadius)
            {
                lightObjects[i].Light(color, gameObject, 100);
            }

            if (distance >= maxDistanceFromGenerator)
            {
                maxDistanceFromGenerator = distance;
            }
        }

        //If the last point of the wave if greater than the maximum distance i know that the wave is done
        if (innerRadius + Mathf.Min(waveThickness, maxWaveThickness) >= maxDistanceFromGenerator)
        {
            innerRadius = 0f;
            isWaving = false;
        }
    }

    /// <summary>
    /// Scans active scene objects for the named layer and returns null, not an empty list, when
    /// none match.
    /// </summary>
    private List<GameObject> FindGameObjectWithLayer(string layerName)
    {
        
        GameObject[] goArray = FindObjectsOfType<GameObject>();
        List<GameObject> goList = new List<GameObject>();
        int nameLayer = LayerMask.NameToLayer(layerName);

        foreach (GameObject go in goArray)
        {
            if (go.layer.Equals(nameLayer))
                goList.Add(go);
        }

        if (goList.Count == 0)
            return null;

        return goList;
    }
}
