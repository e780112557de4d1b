using UnityEngine;

public class TutolaserMain : MonoBehaviour
{
    GameObject demoCamera;
    GameObject demoSpot;
    Camera mainCamera;

    // Start is called before the first frame update
    void Start()
    {
        // Found by exact name, so "Demo Spot" and "Demo Camera" must exist, plus a camera tagged
        // MainCamera.
        demoSpot = GameObject.Find("Demo Spot");
        mainCamera = Camera.main;
        demoCamera = GameObject.Find("Demo Camera");
        mainCamera.enabled = false;
        demoCamera.GetComponent<Camera>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        demoSpot.GetComponent<DemoSpot>().Look();
    }


}
