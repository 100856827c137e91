/*
 * Waits three seconds on the splash scene and then loads the next scene through SceneController.
 */
using UnityEngine;
// -----------------------------------------------------------------------------
// Description: This script handles the SplashScreen scene. It will invoke
//              'gotoNextScene' after a specific time.
// -----------------------------------------------------------------------------


public class SplashController : MonoBehaviour {


    // Use this for initialization
    void Start () {

        // settimeout function  and parse name of function you wwant to trigger
        Invoke("gotoNextScene", 3.0f);
    }
	
	// Update is called once per frame
	void Update () {
    
    }

    // Trigger Next Scene ~ i.e. Main Menu
    void gotoNextScene()
    {

        // This method is called by name from Invoke, so renaming it without updating that string
        // breaks the splash delay.
        SceneController sceneController = new SceneController();
        sceneController.NextScene();
        
    }
}
