/*
 * Drives the main menu: it opens and closes the settings and exit panels, loads the next scene for
 * play, and forwards the rating and other-game links. It also persists the sound on/off choice in
 * PlayerPrefs under isSoundOff, which other scenes read when they start. Start resets the shared
 * steering mode to 0 each time the menu loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

// -----------------------------------------------------------------------------
// Description: MainMenuController handles the main menu logic of switching between
//              scene. Also, it handles setting UI.
// -----------------------------------------------------------------------------
public class MainMenuController : MonoBehaviour {

    public GameObject SettingScreen;
    public GameObject ExitScreen;
    public GameObject Camera;
    public AudioSource _AudioSource;
    public GameObject SoundsOffButton, SoundsOnButton, RemoveAdsButton;


    void Awake()
    {
       
    }

    // Use this for initialization
    void Start () {
        SettingScreen.SetActive(false);
        ExitScreen.SetActive(false);

        // The camera's source is the one the sound buttons mute.
        _AudioSource = Camera.GetComponent<AudioSource>();

        SetSteeringMode(0);

        // Exactly one of the two sound buttons is visible, matching the stored state.
        if (PlayerPrefs.GetInt("isSoundOff") == 0)
        {
            _AudioSource.mute = false;
            SoundsOffButton.SetActive(false);
            SoundsOnButton.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("isSoundOff") == 1)
        {
            
            _AudioSource.mute = true;
            SoundsOffButton.SetActive(true);
            SoundsOnButton.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Checked every frame, so the button disappears as soon as RemoveAds is stored as 1;
        // nothing here shows it again.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            RemoveAdsButton.SetActive(false);
        }
    }

    public void Play()
    {
        SceneController sceneController = new SceneController();
        sceneController.NextScene();
    }

    /// <summary>
    /// Passing true closes the panel; false opens it.
    /// </summary>
    public void Settings(bool shouldClose)
    {
        if (shouldClose)
            SettingScreen.SetActive(false);
        else
            SettingScreen.SetActive(true);
    }

    public void Exit()
    {
        ExitScreen.SetActive(true);
    }

    public void RateUs()
    {
        CommonScript _CS = new CommonScript();
        _CS.RateUs();
    }

    public void MoreApps()
    {
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }

    public void DoExit()
    {
        Application.Quit();
    }

    public void DontExit()
    {
        ExitScreen.SetActive(false);
    }

    public void Game1()
    {
        CommonScript _CS = new CommonScript();
        _CS.Game1();
    }

    public void Game2()
    {
        CommonScript _CS = new CommonScript();
        _CS.Game2();
    }

    public void Game3()
    {
        CommonScript _CS = new CommonScript();
        _CS.Game3();
    }


    /// <summary>
    /// Written to a static so the vehicle controller in the game scene picks it up; that controller
    /// compares against this value each frame.
    /// </summary>
    public void SetSteeringMode(int _steeringMode)
    {
        GameManager.CurrentSteeringMode = _steeringMode;
    }

    public void TurnOnSounds()
    {
        // Stored first so the setting survives scene loads and restarts.
        PlayerPrefs.SetInt("isSoundOff", 0);
        _AudioSource.mute = false;
        SoundsOffButton.SetActive(false);
        SoundsOnButton.SetActive(true);
    }

    public void TurnOffSounds()
    {
        PlayerPrefs.SetInt("isSoundOff", 1);
        _AudioSource.mute = true;
        SoundsOffButton.SetActive(true);
        SoundsOnButton.SetActive(false);
    }

}
