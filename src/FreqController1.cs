/*
 * Runs the same band analysis as FreqController, and also records each band's on or off result in
 * an eight-slot state array. After every band it passes that array to the FreqEffector2 and
 * FreqEffector references. So within one frame, earlier bands are fresh while later bands still
 * hold the previous frame's result.
 */
using UnityEngine;

public class FreqController1 : MonoBehaviour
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
    public FreqEffector2 Feffector2;
    public FreqEffector Feffector1;
    /// <summary>
    /// The effectors copy eight entries, but only the first numberFreq are written here; with four
    /// bands, slots 4 to 7 stay false.
    /// </summary>
    bool[] state = new bool[8]; 

    // Start is called before the first frame update
    void Start()
    {

        _samples = new float[numberOfSamples];
        _audioSource = GetComponent<AudioSource>();
        // With integer division, 512/4 gives 128 bins per band.
        ratio = numberOfSamples / numberFreq;

    }

    public float ampLowFreq(int freq)
    {
        return Mathf.Max(1, freq);
    }

    static readonly string[] VECT_FREQ_NAME = new string[] { "Vector1_B003A86A", "Vector1_4F05D51F", "Vector1_E703E41E", "Vector1_ABA17028" };


    void Update()
    {
        if (_audioSource.isPlaying)
        {

            _audioSource.GetSpectrumData(_samples, 0, FFTWindow.Blackman);


            for (int freqIndex = 0; freqIndex < numberFreq; freqIndex++)
            {
                // Band k covers bins k*ratio to (k+1)*ratio-1; e.g. band 1 is bins 128 to 255.
                int start = (int)(freqIndex * ratio);
                float currentValue = 0;
                for (int cubeIndex = 0; cubeIndex < numberOfSamples / numberFreq; cubeIndex++)
                {

                    currentValue += _audioSource.volume * ampLowFreq(start + cubeIndex) * _samples[start + cubeIndex]* multiplier[freqIndex];

                }

                // The band's mean weighted magnitude is what gets compared with the threshold
                // below.
                currentValue /= ratio;

                if (currentValue > valueStep[freqIndex])
                {
                    indicatorsObj[freqIndex].changeCol(Color.white);
                    state[freqIndex] = true;
                }
                else
                {
                    state[freqIndex] = false;

                    indicatorsObj[freqIndex].changeCol(Color.black);

                }
                // This is called once per band, so each effector receives changeState numberFreq
                // times per frame.
                Feffector2.changeState(state);
                Feffector1.changeState(state);




            }

        }

    }


}
