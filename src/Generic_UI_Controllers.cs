/*
 * Connects the in-level UI buttons and the Escape key to the rest of the game. Most handlers
 * invoke EventManager events and set Time.timeScale and AudioListener.volume, both of which are
 * global. Pause, restart, menu and next-level handlers unfreeze time and reload scenes by build
 * index. Other handlers store the steering choice in Constants, forward rate-us choices and toggle
 * sound and music. exitad records that a pause ad has already been shown, so pressing Escape shows
 * the interstitial only once until an unpause, a restart or a return to the main menu clears it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Generic_UI_Controllers : MonoBehaviour {
	/// <summary>
	/// This value is flipped on each SwitchControls call and then broadcast.
	/// </summary>
	bool isToolControls;
	bool exitad;
	/// <summary>
	/// The how-to-play dialog opens only after the first ObjectiveOk in this scene.
	/// </summary>
	bool isDone;
	void Start()
	{
		// Volume is restored here because the end handlers and GamePause set it to 0, and the
		// value survives scene loads.
		AudioListener.volume=1;
		AdsManager.instance.HideBanner ();
	}
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Once an end handler has set Constants.levelComplete, Escape does nothing, so it
			// cannot pause over the end screen.
			if(!Constants.levelComplete)
				gameexit(true);
		}
	}
	/// <summary>
	/// Update calls this only with true; unlike GamePause, it leaves AudioListener.volume
	/// unchanged.
	/// </summary>
	void gameexit(bool isPause)
	{
		EventManager.GamePauseEvent.Invoke (isPause);
		if (isPause) {
			Time.timeScale=0;
			if(!exitad)
			{
				exitad=true;
				AdsManager.instance.ShowInterstitial();
			}
		} else {
			
			Time.timeScale=1;
		}
	}
	public void GamePause(bool isPause)
	{
		
		EventManager.GamePauseEvent.Invoke (isPause);
		if (isPause) {
			Time.timeScale=0;
			// Setting exitad here means a later Escape press does not show the interstitial as
			// well; unpausing clears it.
			exitad=true;
			AudioListener.volume=0;
			AdsManager.instance.ShowChartBoost();
		} else {
			exitad=false;
			Time.timeScale=1;
			AudioListener.volume=1;
			
		}
		EventManager.ClickSoundEvent.Invoke ();
	}
	public void GameRestart()
	{
		EventManager.ClickSoundEvent.Invoke ();
		
		Time.timeScale = 1;
		exitad = false;
		AudioListener.volume=1;
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}
	public void GameCompleteRestart()
	{
		EventManager.ClickSoundEvent.Invoke ();
		
		Time.timeScale = 1;
		AudioListener.volume=1;
		// This undoes the +1 that LevelComplete applied: finishing level 4 saved 5, so 4 is
		// written back and the reloaded scene replays level 4.
		PlayerPrefs.SetInt("mode"+PlayerPrefs.GetInt("Modes")+"levelno",PlayerPrefs.GetInt("mode"+PlayerPrefs.GetInt("Modes")+"levelno")-1);
		Debug.Log("level num : "+PlayerPrefs.GetInt("mode"+PlayerPrefs.GetInt("Modes")+"levelno"));
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}
	public void MainMenu()
	{
		AudioListener.volume=1;
		EventManager.ClickSoundEvent.Invoke ();
		Time.timeScale = 1;
		exitad = false;
		SceneManager.LoadScene(0);
	}
	public void NextLevel()
	{
		EventManager.ClickSoundEvent.Invoke ();
		Time.timeScale = 1;
		// Only a reload is needed, because LevelComplete has already advanced levelno.
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
	}
	public void ObjectiveOk()
	{
		EventManager.ClickSoundEvent.Invoke ();
		EventManager.ObjectiveDialogeEvent.Invoke (false,string.Empty);
		if (!isDone) {
			isDone = true;
			EventManager.HowToplayDialogeEvent.Invoke (true);
		}

	}
	public void ShowObjective()
	{
		EventManager.ClickSoundEvent.Invoke ();
		EventManager.ObjectiveDialogeEvent.Invoke (true,string.Empty);
	}
	public void RateUs()
	{
		EventManager.ClickSoundEvent.Invoke ();
		AdsManager.instance.RateUs ();
	}
	public void RateUsOk()
	{
		EventManager.ClickSoundEvent.Invoke ();
		AdsManager.instance.RateUs ();
		EventManager.RateUSLikeitEvent.Invoke ();
		// Setting -1 stops RateUsDialogeCheck from counting toward further prompts.
		PlayerPrefs.SetInt ("rateuscount",-1);
	}
	public void RateUsLater()
	{
		EventManager.ClickSoundEvent.Invoke ();
		EventManager.RateUSNotNowEvent.Invoke ();
	}
	public void SwitchControls()
	{

		isToolControls = !isToolControls;
		EventManager.SwitchToolControlsEvent.Invoke (isToolControls);
	}
	public void SwitchSteer(int index)
	{
		EventManager.HowToplayDialogeEvent.Invoke (false);
		// Index 1 selects the wheel, 2 selects buttons, and any other value selects tilt; exactly
		// one flag ends up true.
		if (index == 1) {
			Constants.isSteeringWheel = true;
			Constants.isSteerButton = false;
			Constants.isSteertilt = false;
		} else if (index == 2) {
			Constants.isSteeringWheel = false;
			Constants.isSteerButton = true;
			Constants.isSteertilt = false;
		}
		else
		{	
			Constants.isSteeringWheel = false;
			Constants.isSteerButton = false;
			Constants.isSteertilt = true;
		}
	}
	public void HelpScreenCross()
	{
		EventManager.ShowHelpScreenEvent.Invoke (false);
	}
	public void OpenOtherLink(string url)
	{
		EventManager.ClickSoundEvent.Invoke ();
		Application.OpenURL (url);
	}
	public void SoundBtn()
	{
		// The saved "sound" value is read but never written here; a missing key reads as 0, which
		// sends true and mutes the subscribers.
		if (PlayerPrefs.GetInt("sound") == 0) {
			EventManager.StopSoundsEvent.Invoke (true);
		} else {
			EventManager.StopSoundsEvent.Invoke (false);
		}
		EventManager.ClickSoundEvent.Invoke ();
	}
	public void MusicBtn()
	{
		EventManager.ClickSoundEvent.Invoke ();
		if (PlayerPrefs.GetInt("music") == 0) {
			EventManager.StopMusicEvent.Invoke(true);
		}
		else
		{
			EventManager.StopMusicEvent.Invoke (false);
		}
	}
	public void SettingDialogeClose()
	{
		EventManager.ClickSoundEvent.Invoke ();
		EventManager.ShowSettingDialogeEvent.Invoke ();
	}
}
