/*
 * Controls the colour of every child light and of the head. Awake builds the list of usable
 * colours from the capability flags. Update lets the player pick a colour with its own button or
 * cycle through the list with the scroll wheel, with a click sound limited to one every 0.3 s.
 * Each change sets changeColor, and LateUpdate then calls LaunchNight on a child LightCollider and
 * copies the colour into the head material. setFreezeLightState stops all input handling, and
 * addColor unlocks and selects a colour at runtime.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerLightColorControl : MonoBehaviour
{
    AudioSource efxSource;
    AudioClip[] listClip;
    Animator anim;
    bool dead = false;

    /// <summary>
    /// These flags are read only when initialised runs, so changing them later has no effect on the
    /// list until it is rebuilt.
    /// </summary>
    public bool cyanCapable, yellowCapable, magentaCapable;
    public GameObject tete;
    private bool changeColor = false;
    private List<string> colorsCapable;
    List<Color> colors;
    /// <summary>
    /// Holds an index into colors; its position for a given colour depends on which flags are set.
    /// </summary>
    int actualColor;
    float waitingTime = 0f;
    bool freezeLights = false;

    public void Awake()
    {
        listClip = new AudioClip[2]
        {
            (AudioClip)Resources.Load("Bruits NAVI/Light_change1"),
            (AudioClip)Resources.Load("Bruits NAVI/Light_change2"),
        };
        // The list is built in Awake, so it exists before Start and before other scripts call
        // getColors.
        initialised();
    }

    /// <summary>
    /// The list order is white, cyan, magenta, yellow, and this order is the scroll cycle. addColor
    /// rebuilds it before reading the new colour's index, so new colours join the cycle.
    /// </summary>
    void initialised()
    {
        colors = new List<Color>();

        //always be able for at least white
        colors.Add(Color.white);
        if (cyanCapable)
            colors.Add(Color.cyan);
        if (magentaCapable)
            colors.Add(Color.magenta);
        if (yellowCapable)
            colors.Add(Color.yellow);
    }

    // Start is called before the first frame update
    void Start()
    {
        // SwapColor(0) applies colors[0], which is white, to every light and flags the head
        // update.
        if(colors.Count>0)
            SwapColor(0);
        else
        {
            foreach (Light lite in gameObject.GetComponentsInChildren<Light>())
            { lite.range = 0; }
        }
        efxSource = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        //if lights are not in frozen state, then we can interact on them
        if (!freezeLights)
        {
            waitingTime += Time.deltaTime;
            dead = anim.GetBool("dead");

            // Buttons are tested in the order cyan, yellow, magenta, white, and only the first one
            // pressed acts in a frame. A held button re-applies its colour every frame.
            if (cyanCapable && Input.GetAxis("Cyan Button") > 0.01)
            {
                foreach (Light lite in gameObject.GetComponentsInChildren<Light>())
                {
                    lite.color = Color.cyan;
                    // With cyan and yellow usable but not magenta, the list is white, cyan,
                    // yellow, so yellow is index 2.
                    actualColor = colors.IndexOf(Color.cyan);
                }
                changeColor = true;
            }
            else if (yellowCapable && Input.GetAxis("Yellow Button") > 0.01)
            {
                foreach (Light lite in gameObject.GetComponentsInChildren<Light>())
                {
                    lite.color = Color.yellow;
                    actualColor = colors.IndexOf(Color.yellow);
                }
                changeColor = true;
            }
            else if (magentaCapable && Input.GetAxis("Magenta Button") > 0.01)
            {
                foreach (Light lite in gameObject.GetComponentsInChildren<Light>())
                {
                    lite.color = Color.magenta;
                    actualColor = colors.IndexOf(Color.magenta);
                }
                changeColor = true;
            }
            else if (Input.GetAxis("White Button") > 0.01)
            {
                foreach (Light lite in gameObject.GetComponentsInChildren<Light>())
                {
                    lite.color = Color.white;
                    actualColor = colors.IndexOf(Color.white);
                }
                changeColor = true;
            }


            // The lights change on every scroll, while the sound plays only after 0.3 s, with more
            // than one colour and while alive.
            if (Input.GetAxis("Mouse ScrollWheel") < 0)
            {
                SwapColor(-1);

                if (waitingTime > 0.3f && colors.Count > 1 && !dead)
                {
                    efxSource.Stop();
                    efxSource.volume = 1f;
                    efxSource.PlayOneShot(listClip[0]);
                    waitingTime = 0f;

                }
            }
            else if (Input.GetAxis("Mouse ScrollWheel") > 0)
            {
                SwapColor(1);

                if (waitingTime > 0.3f && colors.Count > 1 && !dead)
                {
                    efxSource.Stop();
                    efxSource.volume = 1f;
                    efxSource.PlayOneShot(listClip[1]);
                    waitingTime = 0f;
                }
            }

            if (waitingTime > 60)
            {
                waitingTime = 1;
            }
        }
    }
    void SwapColor(int i)
    {
        // C#'s % keeps the sign of the left side: with 3 colours, 0 - 1 gives -1, which is wrapped
        // to 2, and 2 + 1 gives 0.
        actualColor = (actualColor + i) % colors.Count;
        if (actualColor < 0)
        {
            actualColor = colors.Count - 1;
        }
        foreach (Light lite in gameObject.GetComponentsInChildren<Light>())
        {
            lite.color = colors[actualColor];
        }
        changeColor = true;
    }


    void LateUpdate()
    {
        if (changeColor)
        {
            // Applying the change in LateUpdate means that all of this frame's colour changes lead
            // to one LaunchNight and one head update.
            GetComponentInChildren<LightCollider>().LaunchNight();
            changeColor = false;

            Renderer rend = tete.GetComponent<Renderer>();
            // The head takes the colour of the first Light found among the children, with its
            // alpha set to 0.75.
            Color colorHead = GetComponentInChildren<Light>().color;
            colorHead.a = 0.75f;
            rend.material.color = colorHead;
            rend.material.SetColor("_EmissionColor", colorHead);
            // The _EMISSION keyword is enabled so the material uses the emission colour just set.
            rend.material.EnableKeyword("_EMISSION");
        }
    }


    /// <summary>
    /// Freezing skips all of Update, including the timer and the dead read. LateUpdate,
    /// setColorLights and addColor still act.
    /// </summary>
    public void setFreezeLightState(bool frozen)
    {
        freezeLights = frozen;
    }

    public List<Color> getColors()
    {
        return (colors);
    }
    public int getActualColor()
    {
        return actualColor;
    }
    /// <summary>
    /// Leaves actualColor and changeColor as they are, so the head keeps its colour and the next
    /// scroll moves on from the last selected index.
    /// </summary>
    public void setColorLights(Color col)
    {
        foreach (Light lite in gameObject.GetComponentsInChildren<Light>())
        {
            lite.color = col;
        }
    }

    /// <summary>
    /// 0 unlocks cyan, 1 yellow and 2 magenta; any other value only logs. The list is rebuilt, so
    /// the order stays white, cyan, magenta, yellow.
    /// </summary>
    public void addColor(int boolLight)
    {
        if (boolLight == 0)
        {
            cyanCapable = true;
            initialised();
            foreach (Light lite in gameObject.GetComponentsInChildren<Light>())
            {
                lite.color = Color.cyan;
                actualColor = colors.IndexOf(Color.cyan);
            }
            changeColor = true;
        }
        else if (boolLight == 1)
        {
            yellowCapable = true;
            initialised();
            foreach (Light lite in gameObject.GetComponentsInChildren<Light>())
            {
                lite.color = Color.yellow;
                actualColor = colors.IndexOf(Color.yellow);

            }
            changeColor = true;
        }
        else if (boolLight == 2)
        {
            magentaCapable = true;
            initialised();
            foreach (Light lite in gameObject.GetComponentsInChildren<Light>())
            {
                lite.color = Color.magenta;
                actualColor = colors.IndexOf(Color.magenta);
            }
            changeColor = true;
        }
        else
        {
            Debug.Log("Add Wrong Color");
        }
    }

}
