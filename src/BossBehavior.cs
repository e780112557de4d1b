/*
 * Drives a boss fight staged by phase, which PhaseUp raises by one. Each frame, from phase 1 rocks
 * drop near the player and from phase 2 the BossWaveGenerator on this object is triggered. In
 * phase 3 a preview is shown for periodPrepareLaser3 seconds and then replaced by the laser for 2
 * seconds. Phase 4 loads StartScene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class BossBehavior : MonoBehaviour
{
    public GameObject attack;
    public GameObject cailloux;
    public GameObject joueur;
    public float period1 = 0.1f;
    public float period2 = 0.1f;
    public float periodPrepareLaser3 = 5.0f;
    public float period3 = 10.0f;
    public int phase = 0;
    

    private float nextActionTime1;
    private float nextActionTime2;
    private float nextActionTime3;
    private bool laserPresent = false;
    private bool prepareLaserPresent = false;
    private float angle;
    private GameObject laser; // ne pas supprimer
    private GameObject prepareLaser;
    public GameObject prepareLaserPrefab;

    public void PhaseUp()
    {
        phase++;
    }

    // Update is called once per frame
    void Update()
    {
        // test cailloux
        if (Time.time > nextActionTime1)
        {
            // Adding the period instead of restarting from Time.time keeps a steady cadence;
            // because the timer starts at 0, a late start fires every frame until it catches up.
            nextActionTime1 += period1;

            // execute the phase1
            if (phase > 0)
            {
                Vector3 positionCailloux = joueur.transform.position + new Vector3(0, 50, 0) + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f,5f));
                // Horizontal distance from the world origin; only the ring between 25 and 68 gets
                // a rock, e.g. a point at (30, 50, 0) gives 30 and spawns.
                float dist = Mathf.Sqrt(positionCailloux.x * positionCailloux.x + positionCailloux.z * positionCailloux.z);
                if ( dist > 25 && dist < 68)
                {
                    Instantiate(cailloux, positionCailloux, transform.rotation);
                }
            }
        }

        // test vague
        if (Time.time > nextActionTime2)
        {
            nextActionTime2 += period2;

            if(phase > 1)
            {
                gameObject.GetComponent<BossWaveGenerator>().TriggerWave();
                Debug.Log("Wave Triggered");
            }
        }

        // test laser
        if (phase == 3)
        {
            if (!prepareLaserPresent && Time.time > nextActionTime3 && !prepareLaserPresent && !laserPresent)
            {
                //calcul de l'angle du laser
                if (joueur.transform.position.z < 0)
                {
                    angle = Mathf.Atan(joueur.transform.position.x / joueur.transform.position.z);
                }
                else
                {
                    angle = Mathf.Atan(joueur.transform.position.x / joueur.transform.position.z) + Mathf.PI;
                }

                // création du laser de prépraration
                prepareLaser = Instantiate(prepareLaserPrefab, new Vector3(0, 0.4f, 0), Quaternion.Euler(90, angle * 180 / 3.14f, 0));
                prepareLaserPresent = true;
                // From here nextActionTime3 marks when the preview becomes the laser; this block
                // runs before the check below, so a finished cooldown resets the timer first.
                nextActionTime3 = Time.time + periodPrepareLaser3;
            }
            if (!laserPresent)
            {
                // test si le laser de prepararion est prêt a se transformer en laser
                if (Time.time > nextActionTime3)
                {
                    laser = Instantiate(attack, new Vector3(0, 0f, 0), Quaternion.Euler(0, angle * 180 / 3.14f, 0));
                    laserPresent = true;
                    Destroy(prepareLaser);
                    prepareLaserPresent = false;
                }
            }
            else
            {
                if (Time.time - nextActionTime3 >= 2.0f)
                {
                    // With the defaults, the next preview starts 10 seconds after the old mark,
                    // about 8 seconds after the laser is removed.
                    nextActionTime3 += period3;
                    Destroy(laser);
                    laserPresent = false;
                }
            }
        }

        if (phase == 4)
        {
            SceneManager.LoadScene("StartScene");
        }
            
    }
}
