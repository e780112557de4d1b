/*
 * Lets the player aim a light cone and turn it on and off, with the light's child colliders
 * following its state. With a joystick, the cone comes on when the stick leaves its dead zone,
 * points along the stick, and goes off when the stick returns to centre. With a mouse, it is on
 * while the left button is held and aims at the point under the cursor. SwitchLights flips the
 * light and colliders together, and other scripts can freeze control or force the light off.
 */
using UnityEngine;

public class PlayerLightControl : MonoBehaviour
{
    Ray cameraRay;
    RaycastHit cameraRayHit;
    public LayerMask layermaskRayhit;

    Collider[] colliders;
    bool colliderEnabled;

    public GameObject tete;

    KeyCode keyLightMove = KeyCode.Mouse0;
    Animator anim;

    /// <summary>
    /// While true, Update ignores all input, including the foot-angle clamp.
    /// </summary>
    private bool freezeLightControl;
    public bool canLookFeet=true;

    void Start()
    {
        anim = GetComponentInParent<Animator>();
        // Gathered once in Start, so colliders added later are not toggled.
        colliders = GetComponentsInChildren<Collider>();

        gameObject.GetComponent<Light>().enabled = false;

        foreach (Collider col in colliders)
        {
            col.enabled = false;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!freezeLightControl)
        {
            if (GameControl.control.joystick)
            {
                // Both axes are negated and scaled by the sensitivity option, so with 0.5 a full
                // tilt gives 0.5.
                float stickX = -Input.GetAxis("LightCone Joystick Horizontal") * GameControl.control.joystickSensibility;
                float stickY = -Input.GetAxis("LightCone Joystick Vertical") * GameControl.control.joystickSensibility;
                // Length of the stick's tilt, which scales the height of the look target.
                float angle = Mathf.Sqrt(stickY * stickY + stickX * stickX);
                if (colliderEnabled)
                {
                    // Dead zone of 0.1 on both axes: a centred stick turns the light off.
                    if (Mathf.Abs(stickY) < 0.1 && Mathf.Abs(stickX) < 0.1)
                    {
                        SwitchLights();
                    }
                        else
                    {
                        // Stick Y offsets X and stick X offsets Z, so stickY 0.5 with stickX 0
                        // aims 0.5 units along +X.
                        Vector3 lookPos = new Vector3(transform.position.x + stickY * 1, transform.position.y*angle, transform.position.z + stickX * 1);
                        Debug.DrawLine(transform.position, lookPos);

                        transform.LookAt(lookPos);

                        // The head looks at the same point but at a fixed world height of 1.68.
                        lookPos.y = 1.68f;
                        tete.transform.LookAt(lookPos);
                    }
                }
                else
                {
                    // Leaving the dead zone on either axis turns the light on and aims it in the
                    // same frame.
                    if (Mathf.Abs(stickY) > 0.1 || Mathf.Abs(stickX) > 0.1)
                    {
                        SwitchLights();

                        Vector3 lookPos = new Vector3(transform.position.x + stickY * 1, transform.position.y * angle, transform.position.z + stickX * 1);
                        Debug.DrawLine(transform.position, lookPos);

                        transform.LookAt(lookPos);

                        lookPos.y = 1.68f;
                        tete.transform.LookAt(lookPos);
                    }
                    
                }
            }
            else
            {
                if (Input.GetKeyDown(keyLightMove))
                {
                    SwitchLights();
                    // started is set on the first press and never cleared by this script.
                    anim.SetBool("started", true);
                    anim.SetBool("light", true);
                }

                if (Input.GetKeyUp(keyLightMove))
                {
                    SwitchLights();
                    anim.SetBool("light", false);
                }

                if (Input.GetKey(keyLightMove))
                {
                    cameraRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // Only hits on layers in layermaskRayhit count; with no hit, the cone keeps
                    // its last direction.
                    if (Physics.Raycast(cameraRay, out cameraRayHit, Mathf.Infinity, layermaskRayhit.value))
                    {
                        Vector3 lookPos = new Vector3(cameraRayHit.point.x, cameraRayHit.point.y, cameraRayHit.point.z);
                        Debug.DrawLine(transform.position, lookPos);

                        transform.LookAt(lookPos);
                        
                        lookPos.y = 1.68f;
                        tete.transform.LookAt(lookPos);
                    }
                }
            }

            if (!canLookFeet)
            {
                // Pitch is fixed at 26 degrees and roll at 0, keeping only the yaw.
                transform.rotation = Quaternion.Euler(26, transform.rotation.eulerAngles.y, 0);
            }
        }
    }

    void SwitchLights()
    {
        // The flag is flipped first, so the loop acts on the new state.
        colliderEnabled = !colliderEnabled;
        foreach(Collider col in colliders)
        {
            if(colliderEnabled == true)
            {
                col.enabled =  true;
                
            }
            else
            {
                col.enabled = false;
                // When switching off, LaunchNight runs once per collider, not once per switch.
                GetComponentInChildren<LightCollider>().LaunchNight();
            }
        }

        
       // The light is toggled rather than set from the flag; Start turns it off together with the
       // colliders, so the two stay in step.
       gameObject.GetComponent<Light>().enabled = !gameObject.GetComponent<Light>().enabled;

    }

    public void setFreezeLightControlState(bool state)
    {
        freezeLightControl = state;
    }

    public void setLightOff()
    {
        // Switches only when the light is on, so calling this while it is off does nothing.
        if (colliderEnabled)
        {
            SwitchLights();
        }
    }
}
