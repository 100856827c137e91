/*
 * Runs the in-game menus. Pause and Resume freeze and restore Time.timeScale, mute and unmute the
 * SoundManager on the same object, and toggle entries of the Screens array by name. The two share
 * the pausePress flag. Scene changes go through new SceneController and CommonScript instances.
 * The static steering mode and LevelManager.LevelNumber hold values that are read after those
 * scene loads.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Set only by Pause and cleared only by Resume, so a second Pause does not mute again, and
	/// Resume does nothing unless play was paused.
	/// </summary>
	private bool pausePress = false;
	public bool isRateUsActive = false;
	public _Screens[] Screens;


	// Use this for initialization
	void Awake ()
	{
	
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void GotoMainMenu()
	{
		SceneController sceneController = new SceneController ();
		sceneController.GotoMainMenu ();
	}

	public void Restart()
	{
		Debug.Log ("Application.loadedLevelName:" + Application.loadedLevel);
		Application.LoadLevel (Application.loadedLevel);
	}
	
	public void Resume()
	{
		if (pausePress == true) {
			pausePress=false;
			Time.timeScale = 1;
			LockScreens (ScreenName.none);
			GetComponent<SoundManager> ().MuteSounds (false);
		}
	}

	/// <summary>
	/// Shows the matching screen and hides every other entry, so passing ScreenName.none hides
	/// every entry not named none.
	/// </summary>
	public void LockScreens(ScreenName _screenName)
	{
		for (int i=0; i<Screens.Length; i++) {
			if(Screens[i]._ScreenName == _screenName)
			{
				Screens[i].ScreenObject.SetActive(true);
			}else
			{
				Screens[i].ScreenObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Unlike LockScreens, this leaves the other screens as they are, so the rating screen shows
	/// over whatever is already visible.
	/// </summary>
	public void SetActiveScreen(ScreenName _screenName)
	{
		for (int i=0; i<Screens.Length; i++) {
			if(Screens[i]._ScreenName == _screenName)
			{
				Screens[i].ScreenObject.SetActive(true);
			}
		}
	}

	public void DeactiveScreen(ScreenName _screenName)
	{
		for (int i=0; i<Screens.Length; i++) {
			if(Screens[i]._ScreenName == _screenName)
			{
				Screens[i].ScreenObject.SetActive(false);
			}
		}
	}

	public void SetSteeringMode(int _steeringMode)
	{
		 
		// Resume runs first, so choosing a mode while paused also unfreezes play; when not paused
		// it does nothing.
		Resume ();
		CurrentSteeringMode = _steeringMode;
	}

	public void GotoNextLevel()
	{
		LevelManager.LevelNumber++;
		SceneController sceneController = new SceneController ();
		sceneController.PreviousScene ();
	}
	public static int CurrentSteeringMode=0;

	public void Game1()
	{
		CommonScript commonScript = new CommonScript ();
		commonScript.Game1 ();
	}

	public void Game2()
	{
		CommonScript commonScript = new CommonScript ();
		commonScript.Game2 ();
	}

	public void Game3()
	{
		CommonScript commonScript = new CommonScript ();
		commonScript.Game3 ();
	}

	public void RateUs()
	{
		CommonScript commonScript = new CommonScript ();
		commonScript.RateUs ();
	}

	public void RateUsLikeIt()
	{
		RateUsDismiss ();
		RateUs ();
	}

	public void RateUsDismiss()
	{
		DeactiveScreen(ScreenName.RateUsScreen);
		isRateUsActive = false;
	}



	public void Pause()
	{

		if (pausePress == false) {
			GetComponent<SoundManager> ().MuteSounds (true);
			pausePress = true;
			Time.timeScale = 0;
			LockScreens (ScreenName.PauseScreen);
		}
	}

	public void RateUsScreen()
	{
		Time.timeScale = 0;
		SetActiveScreen (ScreenName.RateUsScreen);
	}
}
