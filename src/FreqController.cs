/*
 * Splits the AudioSource's spectrum into numberFreq equal bands each frame. An indicator turns
 * white when its band's weighted mean passes that band's valueStep, and black otherwise.
 * multiplier, valueStep and indicatorsObj need at least numberFreq entries each.
 */
using UnityEngine;

public class FreqController : MonoBehaviour
{
    private AudioSource _audioSource;

    float ratio;
    public float freqMax = 500;
    public MusicVisualiserCubeController[] indicatorsObj;

    public float[] _samples;
    public int numberOfSamples = 512;
    public int numberFreq= 4;


    public float[] multiplier = new float[]{ 1,2,3,4 };

    public Vector3 offSet;
    public float[] max = new float[4];
    public float[] min = new float[] { 5,5,5,5};
    public float[] valueStep = new float[] { 1,1,1,1 };
    public float[] value = new float[] { 1,2,3,4 };

    // Start is called before the first frame update
    void Start()
    {

        _samples = new float[numberOfSamples];
        _audioSource = GetComponent<AudioSource>();
        // Integer division happens before the assignment, so 512/4 gives 128 bins per band.
        ratio = numberOfSamples / numberFreq;

    }

    public float ampLowFreq(int freq)
    {
        return Mathf.Max(1, freq);
    }

    static readonly string[] VECT_FREQ_NAME = new string[] { "Vector1_1AFAB07B", "Vector1_4DDC5679", "Vector1_D11B111", "Vector1_A0F6F12F" };


    void Update()
    {
        if (_audioSource.isPlaying)
        {

            _audioSource.GetSpectrumData(_samples, 0, FFTWindow.Blackman);


            for (int freqIndex = 0; freqIndex < numberFreq; freqIndex++)
            {
                // Band k covers bins k*ratio to (k+1)*ratio-1; e.g. band 2 is bins 256 to 383.
                int start = (int)(freqIndex * ratio);
                float currentValue = 0;
                for (int cubeIndex = 0; cubeIndex < numberOfSamples / numberFreq; cubeIndex++)
                {

                    // Each bin is scaled by the volume, by its own index (at least 1) and by the
                    // band's multiplier, so later bins and bands weigh far more.
                    currentValue += _audioSource.volume * ampLowFreq(start + cubeIndex) * _samples[start + cubeIndex]* multiplier[freqIndex];

                }

                // Dividing by the band width turns the sum into a mean, which is the value
                // compared with valueStep.
                currentValue /= ratio;

                if (currentValue > valueStep[freqIndex])
                {
                    indicatorsObj[freqIndex].changeCol(Color.white);

                }
                else
                {

                     indicatorsObj[freqIndex].changeCol(Color.black);

                }



            }

        }

    }


}
