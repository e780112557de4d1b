/*
 * A stalactite that jitters around its start position. Once DetectorTrigger is called, it shakes
 * harder, glows toward targetFallingColor, then drops and kills the player group on contact.
 * Update runs a three-state machine that only picks targetPos and speed; a single lerp at the end
 * moves the object. After falling or killing, it either destroys itself or hides its renderer and
 * comes back after respawnTimerIfAvailable.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StalactiteScript : MonoBehaviour
{
    private Vector3 defaultPos = Vector3.zero;
    private Vector3 targetPos = Vector3.zero;
    private float timer;
    public float fallingTimer;
    public float timeBeforeFallingWhenPlayerDetected;
    private float speed;
    private Animator playerAnimator;
    private Material mat;
    private Color defaultColor;
    public Color targetFallingColor;
    public bool alwaysRespawnAfterFalling;
    public bool onlyRespawnIfPlayerKilled;
    public float respawnTimerIfAvailable;
    private float respawnTimer;
    Vector3 rdOffset = Vector3.zero;    // valeur de déplacement aléatoire des stalactites

    private MeshRenderer meshRend;
    private enum StalactiteStates
    {
        notFalling,
        almostFalling,
        falling
    }
    private StalactiteStates stalactiteState;

	private void Start ()
    {
        // A negative respawn delay is clamped to 0. respawnTimer starts at the delay, so the
        // stalactite is visible from the start.
        if (respawnTimerIfAvailable < 0)
        {
            respawnTimerIfAvailable = 0;
        }
        meshRend = GetComponent<MeshRenderer>();
        playerAnimator = GameObject.Find("PlayerGroup").GetComponent<Animator>();
        stalactiteState = StalactiteStates.notFalling;
        defaultPos = this.transform.position;
        // timer starts above 0.05, so the first Update picks a jitter target at once.
        timer = 1;
        fallingTimer = 0;
        speed = 1;
        mat = GetComponent<MeshRenderer>().material;
        mat.EnableKeyword("_EmissionColor");
        defaultColor = mat.GetColor("_EmissionColor");
        respawnTimer = respawnTimerIfAvailable;
	}

	private void Update ()
    {
        timer += Time.deltaTime;
        respawnTimer += Time.deltaTime;
        switch (stalactiteState)
        {
            case StalactiteStates.notFalling:
                if (respawnTimer >= respawnTimerIfAvailable && !meshRend.enabled)
                {
                    meshRend.enabled = true;
                }
                // Every 0.05 s a new target within 0.5 of the start position is chosen. A hidden
                // stalactite keeps doing this, so it drifts back up before it reappears.
                if (timer > 0.05f)
                {
                    rdOffset = Random.insideUnitSphere / 2;
                    targetPos = defaultPos + rdOffset;
                    timer = 0;
                }                
                break;
            case StalactiteStates.almostFalling:
                fallingTimer += Time.deltaTime;
                mat.SetColor("_EmissionColor", Color.Lerp(mat.GetColor("_EmissionColor"), targetFallingColor, 20 * Time.deltaTime));
                if (fallingTimer >= timeBeforeFallingWhenPlayerDetected)
                {
                    // The fall target is the start position lowered to y -2.
                    speed = 2;
                    targetPos = defaultPos;
                    targetPos.y = -2;
                    stalactiteState = StalactiteStates.falling;
                    fallingTimer = 0;
                }
                else if (timer > 0.05f)
                {
                    rdOffset = Random.insideUnitSphere;
                    targetPos = defaultPos + rdOffset;
                    timer = 0;
                }     
                break;

            case StalactiteStates.falling:
                // Speed grows from 1 at the start of the fall to 7 at the target; halfway there it
                // is 1 + 6 * 0.5 = 4.
                speed = 1 + 6 * (1 - Vector3.Distance(transform.position, targetPos) / Vector3.Distance(defaultPos, targetPos));
                
                // Dropping below y 0.3 counts as landing. It respawns only when
                // alwaysRespawnAfterFalling is set and onlyRespawnIfPlayerKilled is not; otherwise
                // it is destroyed.
                if (transform.position.y < 0.3f)
                {
                    mat.SetColor("_EmissionColor", defaultColor);
                    if (alwaysRespawnAfterFalling && onlyRespawnIfPlayerKilled == false)
                    {
                        stalactiteState = StalactiteStates.notFalling;
                        respawnTimer = 0;
                        meshRend.enabled = false;
                    }
                    else
                    {
                        Destroy(gameObject);
                    }
                }
                break;
        }
        transform.position = Vector3.Lerp(transform.position, targetPos, speed * Time.deltaTime);
	}

    private void OnTriggerEnter(Collider other)
    {
        // A player whose animator already reports dead is ignored, so one death is not sent twice,
        // and a hidden stalactite kills no one.
        if (other.gameObject.tag == "PlayerGroup" && playerAnimator.GetBool("dead") == false && meshRend.enabled)
        {
            ExecuteEvents.Execute<IPlayerMessageTarget>(
                    other.gameObject,
                    null,
                    (x, y) => x.YouAreDead("statactite")
                );
            mat.SetColor("_EmissionColor", defaultColor);
            // After a kill, either respawn option brings it back; with neither set it is
            // destroyed.
            if (alwaysRespawnAfterFalling || onlyRespawnIfPlayerKilled)
            {
                stalactiteState = StalactiteStates.notFalling;
                respawnTimer = 0;
                meshRend.enabled = false;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    public void DetectorTrigger()
    {
        // Only a visible stalactite at rest can be armed, so calls made during a fall or while it
        // is hidden are ignored.
        if (stalactiteState == StalactiteStates.notFalling && meshRend.enabled == true)
        {
            speed = 2;
            stalactiteState = StalactiteStates.almostFalling;
        }
    }
}
