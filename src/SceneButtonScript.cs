/*
 * Labels a scene-load button and loads that scene on click, recording the name in
 * StartMenuScript.levelVisit first; arrow keys shift the button vertically.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class SceneButtonScript : MonoBehaviour {

    string buttonName ;

	public void SetName (string sceneName) {
        buttonName = sceneName;
        string tempName=string.Empty;
        // Keeps only the text after the last '/', then drops its last six characters, so
        // a/b/name123456 shows as name; a tail shorter than six makes Remove throw.
        foreach (char c in sceneName)
        {

            if(c == '/')
            {
                tempName = string.Empty;
            }
            else
            {
                tempName += c;
            }
        }
        gameObject.GetComponentInChildren<UnityEngine.UI.Text>().text = tempName.Remove(tempName.Length-6);

    }
	
	public void onClick()
    {

        StartMenuScript.levelVisit.Add(buttonName);
        Debug.Log("Loading scene : "+buttonName);
        SceneManager.LoadScene(buttonName);
    }

    void Update()
    {
        // Each press moves the button 350 units.
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {

            gameObject.transform.position += new Vector3(0, 350, 0);
        }

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            gameObject.transform.position -= new Vector3(0, 350, 0);
        }

    }
}
