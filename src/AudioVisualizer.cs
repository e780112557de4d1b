/*
 * Shows the AudioSource's spectrum as a row of cube instances. Start allocates the sample buffer
 * and spawns maxCubeDisplayed copies of cube, spaced along offSet. While audio plays, Update reads
 * the spectrum and stretches each cube along z by its bin's weighted magnitude.
 */
using UnityEngine;

public class AudioVisualizer : MonoBehaviour
{   
    
    public GameObject cube;

    public Vector3 offSet;

    private AudioSource _audioSource;

    public GameObject[] cubeVisualiseArray;


    public int numberOfSamples = 512;
    public float maxScale = 1000;
    public float maxAmp = 160;

    public float[] _samples;
    public int maxCubeDisplayed= 200;

    public Vector3 globalScale = Vector3.one;
    // Start is called before the first frame update
    void Start()
    {

        // Instantiate cubes 
        _samples = new float[numberOfSamples];
        _audioSource = GetComponent<AudioSource>();

        // The array is sized by numberOfSamples but only maxCubeDisplayed slots are filled, so
        // maxCubeDisplayed must not exceed numberOfSamples.
        cubeVisualiseArray = new GameObject[numberOfSamples];

        for (int i = 0; i < maxCubeDisplayed; i++)
        {
            GameObject cubeObj = Instantiate(cube, transform.position + transform.localScale.magnitude* i * offSet, cube.transform.rotation, this.transform);

            cubeVisualiseArray[i] = cubeObj;
        }

    }

    public float ampLowFreq(int freq)
    {
        // The weight grows linearly with the bin index, with bin 0 counted as 1.
        return Mathf.Max(1, freq);
    }


    void Update()
    {
        if (_audioSource.isPlaying)
        {

            // GetSpectrumData needs a power-of-two buffer length between 64 and 8192; the default
            // of 512 meets that.
            _audioSource.GetSpectrumData(_samples, 0, FFTWindow.Blackman);

            for (int i = 0; i < maxCubeDisplayed; i++)
            {

                float scale = _audioSource.volume * ampLowFreq(i) * maxScale* _samples[i]* globalScale.y;

                if (scale> maxAmp)
                {
                    // Above maxAmp growth becomes logarithmic; e.g. a raw 170 with maxAmp 160
                    // becomes 160 + ln 10 ≈ 162.3.
                    scale = maxAmp + Mathf.Log(scale - maxAmp);
                }

                // Only z is stretched; x and y stay at globalScale.
                cubeVisualiseArray[i].transform.localScale = Vector3.forward * scale + globalScale;

            }


        }
    }
}
