/*
 * Sets up one level-select button. Awake clears its click listeners, then a Show call tints its
 * label with the world's colour, dimmed by alpha. For playable levels, the Show call also attaches
 * a listener that loads the level's build index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;


public class LevelButton : MonoBehaviour {

    public int levelId;

    private int levelToLoad;

    public LevelButton()
    {
    }


    public void Awake()
    {
        // Listeners are cleared when the button first becomes active, before a Show call adds its
        // click target.
        gameObject.SetActive(true);
        //On met à jour le script du bouton.
        gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
    }

    public void Hide()
    {
        gameObject.SetActive(false); //On désactive le bouton
    }

    public void ShowAsKnown(int level, int world)
    {
        gameObject.SetActive(true);

        Color c = GameControl.control.getColorForWorld(world);
        // Alpha 0.5 marks a known level, 0.2 in ShowAsUnkown an unknown one with no listener, and
        // ShowAsNext keeps the full world colour.
        c.a = 0.5f;

        gameObject.GetComponentInChildren<Text>().color = c;

        SetClick(level);
    }

    public void ShowAsUnkown(int level, int world)
    {
        gameObject.SetActive(true);

        Color c = GameControl.control.getColorForWorld(world);
        c.a = 0.2f;

        gameObject.GetComponentInChildren<Text>().color = c;
    }

    public void ShowAsNext(int level, int world)
    {
        gameObject.SetActive(true);

        gameObject.GetComponentInChildren<Text>().color = GameControl.control.getColorForWorld(world);

        SetClick(level);

    }

    public void SetClick(int level)
    {

        this.levelToLoad = level;
        // Each call adds another listener; all of them run Startlevel, which loads whichever level
        // was set last.
        gameObject.GetComponent<Button>().onClick.AddListener(Startlevel);

    }

    void Startlevel()
    {
        SceneManager.LoadScene(levelToLoad);
    }
}
