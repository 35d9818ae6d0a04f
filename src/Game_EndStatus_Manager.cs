/*
 * Ends a level on whichever of GameCompleteEvent, GameFailEvent or GameTimeUpEvent arrives first.
 * Each handler freezes time, mutes audio, sets Constants.levelComplete and shows an ad. On
 * completion it also advances the saved progress, whose keys are built from "mode" plus the
 * current Modes value, and adds 2500 cash. It then counts the completion toward the rate-us
 * prompt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game_EndStatus_Manager : MonoBehaviour {
	
	/// <summary>
	/// The first handler to run sets this, and any later end event in the same scene is then
	/// ignored.
	/// </summary>
	private bool isdone;

	void OnEnable()
	{
		EventManager.GameCompleteEvent+=LevelComplete;
		EventManager.GameFailEvent+=LevelFail;
		EventManager.GameTimeUpEvent+=TimesUp;
	}
	void OnDisable()
	{
		EventManager.GameCompleteEvent-=LevelComplete;
		EventManager.GameFailEvent-=LevelFail;
		EventManager.GameTimeUpEvent-=TimesUp;
	}

	void Start()
	{
		// The count is seeded at 0, so the first completion brings it to 1.
		if (!PlayerPrefs.HasKey ("rateuscount")) {
			PlayerPrefs.SetInt("rateuscount",0);
		}
	}
	void LevelComplete()
	{
		if (!isdone) {
			isdone = true;
			Time.timeScale=0;
			AudioListener.volume=0;
			// The unlock value advances only when the finished level is the highest unlocked one:
			// with unlock 3, finishing level 3 makes it 4, while replaying level 2 leaves it at 3.
			if(PlayerPrefs.GetInt("mode"+PlayerPrefs.GetInt("Modes")+"unlocklevelno")==PlayerPrefs.GetInt("mode"+PlayerPrefs.GetInt("Modes")+"levelno"))
			{
				PlayerPrefs.SetInt("mode"+PlayerPrefs.GetInt("Modes")+"unlocklevelno",PlayerPrefs.GetInt("mode"+PlayerPrefs.GetInt("Modes")+"levelno")+1);
			}
			Debug.Log("Level Number Complete before : "+PlayerPrefs.GetInt("mode"+PlayerPrefs.GetInt("Modes")+"levelno"));
			// levelno moves to the next level, so reloading the scene plays that level;
			// GameCompleteRestart subtracts one to replay the same level.
			PlayerPrefs.SetInt("mode"+PlayerPrefs.GetInt("Modes")+"levelno",PlayerPrefs.GetInt("mode"+PlayerPrefs.GetInt("Modes")+"levelno")+1);
			PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") + 2500);
			Debug.Log("Level Number Complete after : "+PlayerPrefs.GetInt("mode"+PlayerPrefs.GetInt("Modes")+"levelno"));
			RateUsDialogeCheck();
			AdsManager.instance.ShowUnityAd();
			Constants.levelComplete=true;
		}
	}
	void LevelFail()
	{
		if (!isdone) {
			isdone = true;
			Time.timeScale=0;
			AudioListener.volume=0;
			Constants.levelComplete=true;
			AdsManager.instance.ShowUnityAd();
		}
	}
	void TimesUp()
	{
		if (!isdone) {
			isdone = true;
			Time.timeScale=0;
			AudioListener.volume=0;
			Constants.levelComplete=true;
			AdsManager.instance.ShowUnityAd();
		}
	}
	void RateUsDialogeCheck()
	{
		// A value of -1, written by RateUsOk, stops the counting; otherwise the count goes 0 to 1
		// with no prompt, then 1 to 2, which raises RateUSEvent and resets the count to 0.
		if (PlayerPrefs.GetInt ("rateuscount") != -1) {
			PlayerPrefs.SetInt ("rateuscount",PlayerPrefs.GetInt ("rateuscount")+1);
			if (PlayerPrefs.GetInt ("rateuscount") == 2) {
				
				PlayerPrefs.SetInt ("rateuscount",0);
				EventManager.RateUSEvent.Invoke();
			}
		}
	}
}
