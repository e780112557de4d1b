/*
 * A checkpoint becomes the manager's current respawn point and plays its activation when the
 * player's light aura touches it. This happens only while the checkpoint is available and the
 * player is alive. Its colour then fades each frame from clear to the checkpoint material's
 * colour. The other public methods pass death and revival events to the CheckPointAnimator on the
 * same object.
 */
using UnityEngine;

public class CheckpointScript : MonoBehaviour
{
    public bool available = false;
    public Material checkpointMat = null;
    public bool used;
    private Vector3 checkpointPos;
    private CheckPointAnimator checkPointAnimator;
    private Color targetColor;
    // Use this for initialization
    void Start()
    {
        checkPointAnimator = GetComponent<CheckPointAnimator>();
        checkpointPos = this.GetComponent<Transform>().position;
        checkpointPos.y = 0;
        this.used = false;
    }

    public void stopUsingThisCheckpoint()
    {
        checkPointAnimator.Desactivate();
    }

    public void death()
    {
        checkPointAnimator.BackToCheckPoint();
    }

    public void rebirthStart()
    {
        checkPointAnimator.ReviveStart();
    }

    public void rebirthEnd()
    {
        checkPointAnimator.ReviveEnd();
    }

    // Update is called once per frame
    void Update()
    {
        if (used)
        {
            // Moves a fraction deltaTime of the remaining gap each frame, so the fade slows as it
            // nears the target.
            GetComponent<Renderer>().material.color = Color.Lerp(GetComponent<Renderer>().material.color, targetColor, Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Three guards: the checkpoint is enabled, the PlayerGroup animator's dead flag is off,
        // and this is not already the current checkpoint, so re-entering an active one does
        // nothing.
        if (available && !GameObject.Find("PlayerGroup").GetComponent<Animator>().GetBool("dead") && FindObjectOfType<CheckpointManager>().currentCheckPointScript != this)
        {
            try
            {
                // A collider with no Light among its parents throws here, and the catch below
                // treats it as not the player.
                if (other.gameObject.GetComponentInParent<Light>().gameObject.name == "PlayerLightAura")
                {

                    // Order matters: the current point is archived before the new one replaces it.
                    FindObjectOfType<CheckpointManager>().SetAsOldCheckpoint();
                    FindObjectOfType<CheckpointManager>().SetNewCheckpoint(this);
                    GetComponent<Renderer>().material = checkpointMat;
                    // Keeps the material's colour as the fade target, then starts from clear.
                    targetColor = GetComponent<Renderer>().material.color;
                    GetComponent<Renderer>().material.color = Color.clear;
                    checkPointAnimator.Activate();
                    used = true;
                }
            }
            catch
            {
                Debug.Log("No Light Found");

            }
        }
    }
}
