/*
 * Pauses and unpauses play from the Start axis, Escape and the Cancel axis, showing a root pause
 * panel or a controls panel. The allowStart and allowCancel flags make held axes act as single
 * presses: a press clears its flag, and Update sets it again only when the axis reads zero. Pause
 * and Resume set Time.timeScale, and the public button handlers route to the private methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PauseMenu : MonoBehaviour {

    private GameObject pauseMenu;
    private GameObject controlsMenu;

    private bool rootMenu;

    public Color selectedColor = Color.green;

    private bool m_paused;

    private bool allowStartInteraction = true;
    private bool allowCancelInteraction = true;
    

    // Use this for initialization
    void Start () {

        pauseMenu = GameObject.Find("PauseMenu");
        controlsMenu = GameObject.Find("ControlsMenu");

        pauseMenu.SetActive(false);
        controlsMenu.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
	    {
        // Both flags must be set, so holding one input also blocks the other.
        if (allowCancelInteraction && allowStartInteraction)
        {
            // Start only pauses; it never resumes.
            if (Input.GetAxisRaw("Start") != 0)
            {
                allowStartInteraction = false;
                if (!m_paused)
                {
                    Pause();
                }
            }
            else if (Input.GetKeyDown(KeyCode.Escape) || 
                (m_paused && Input.GetAxisRaw("Cancel") != 0))
            {
                // Escape pauses. While paused, Escape or Cancel resumes from the root panel, or
                // steps back from the controls panel to the root.
                allowCancelInteraction = false;
                if (!m_paused)
                {
                    Pause();
                }
                else
                {
                    if (rootMenu)
                    {
                        Resume();
                    }
                    else
                    {
                        ReturnButtonClick();
                    }
                }
            }
        }

        if (Input.GetAxisRaw("Start") == 0)
        {
            allowStartInteraction = true;
        }

        // Cancel is re-armed only while paused; Resume re-arms both flags itself.
        if (m_paused && Input.GetAxisRaw("Cancel") == 0)
        {
            allowCancelInteraction = true;
        }
        
    }

    void Pause()
    {
        Debug.Log("Game has been paused.");
        m_paused = true;
        pauseMenu.SetActive(true);
        // rootMenu tells Update whether a back press resumes or returns to the root panel.
        rootMenu = true;
        Time.timeScale = 0;
    }

    void Resume()
    {
        Debug.Log("Game has been resumed.");
        m_paused = false;
        pauseMenu.SetActive(false);
        controlsMenu.SetActive(false);
        allowStartInteraction = true;
        allowCancelInteraction = true;
        Time.timeScale = 1;
    }

    void Restart()
    {
        Debug.Log("Reloading the level.");
        m_paused = false;
        // Time.timeScale survives scene loads, so it is reset first; the restart is recorded as a
        // death.
        Time.timeScale = 1;
        GameControl.control.currentLevel.deaths += 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void Quit()
    {
        Debug.Log("Returning to main screen.");
        m_paused = false;
        Time.timeScale = 1;
        GameControl.control.Save();
        SceneManager.LoadScene("StartScene");
    }

    public void ResumeButtonClick()
    {
        Resume();
    }

    public void QuitButtonClick()
    {
        Quit();
    }

    public void RestartButtonClick()
    {
        Restart();
    }

    public void ControlsButtonClick()
    {
        rootMenu = false;
        pauseMenu.SetActive(false);
        controlsMenu.SetActive(true);
    }

    public void ReturnButtonClick()
    {
        rootMenu = true;
        pauseMenu.SetActive(true);
        controlsMenu.SetActive(false);
    }


}
