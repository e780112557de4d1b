/*
 * Runs a timed cutscene off a timer that FixedUpdate advances. After timeMoveToPos1 the
 * NavMeshAgent is sent toward positionToGo. The first camera shake starts one second before
 * timeToShake, and at timeToShake the colour change begins and the three cones' explosions start.
 * The cones are switched off after timeToStop, a second shaker starts one second before
 * timeToChangeScene, and the named scene is then loaded. Each threshold is tested on every step,
 * so once it has passed its action repeats on every later step, except the explosion start.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class PlayerCinematique : MonoBehaviour
{
    public GameObject positionToGo;
    public ColorChangerAll changer;
    public GameObject cam;
    public GameObject cone1;
    public GameObject cone2;
    public GameObject cone3;
    public float timeMoveToPos1;
    public float timeToShake;
    public float timeToStop;
    public float timeToChangeScene;
    private float timer = 0;
    private bool explosionPending = true;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        timer += Time.deltaTime;

        if (timer > timeMoveToPos1)
        {
            GetComponent<NavMeshAgent>().destination = positionToGo.transform.position;
        }
        // Inside 1 unit of the target, the agent's velocity is zeroed on every step it stays
        // there.
        if ((positionToGo.transform.position - transform.position).magnitude < 1f)
        {
            GetComponent<NavMeshAgent>().velocity = Vector3.zero;
        }

        if(timer > timeToShake - 1f)
        {
            cam.GetComponent<CameraShaker>().shake = true;
        }
        if (timer > timeToShake)
        {
            // ChangeColor is called on every step after timeToShake, not just once.
            changer.ChangeColor();
        }

        // explosionPending makes the explode flags turn on only once, so the timeToStop block can
        // switch them off for good.
        if (timer > timeToShake & explosionPending)
        {
            explosionPending = false;
            cone1.GetComponent<CinematiqueExplosionVrai>().explode = true;
            cone2.GetComponent<CinematiqueExplosionVrai>().explode = true;
            cone3.GetComponent<CinematiqueExplosionVrai>().explode = true;
        }
        if (timer > timeToStop)
        {
            cone1.GetComponent<CinematiqueExplosionVrai>().explode = false;
            cone2.GetComponent<CinematiqueExplosionVrai>().explode = false;
            cone3.GetComponent<CinematiqueExplosionVrai>().explode = false;
        }

        if (timer > timeToChangeScene - 1f)
        {
            cam.GetComponent<CameraShaker2>().shake = true;
        }

        if (timer > timeToChangeScene)
        {
            SceneManager.LoadScene("0-01-tuto déplacement");
        }
    }
}
