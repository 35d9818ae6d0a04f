/*
 * Controls the gameplay HUD. Awake publishes the instance, and Start schedules the task counter
 * and applies the sound and music prefs to the toggles before rebroadcasting them. OnEnable hooks
 * many EventManager events that show dialogs, switch control sets and animate the parking bar.
 * Other scripts call the public methods to update score, targets and dinosaur health. Several
 * paths pause the game by setting Time.timeScale, so the last writer decides whether time runs.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour {
    #region Varialbles
    public static UIManager instance = null;
    public GameObject EngineOnButton, SteerButtons, SteeringWheel, BrakeButton, HandBrakeButton, gearBox;
	public GameObject VehicleControls, VehicleToolControls, parkingBar;
	public GameObject HowToPlayDialoge, ObjectiveDialoge, PauseDialoge, GameCompleteDialoge, GameFailDialoge, TimeUpDialoge, RateUsDialoge;
	public Text objectiveDialogeText;
    public GameObject NextLevelButton,helpScreen;
    /// <summary>
    /// Makes the help screen appear only on the first switch to tool controls per instance.
    /// </summary>
    bool helpScreenDone;

	/// <summary>
	/// The per-tick step for the parking bar; it is reset to 0 on each progress event and grows by
	/// 0.0001 every tick.
	/// </summary>
	float smooth;
	/// <summary>
	/// The fill level the parking bar moves toward.
	/// </summary>
	float value;
	bool isFilling, isDraining;

    public GameObject soundOn, soundOff, musicOn, musicOff,SettingDialoge;


    public Text ScoreText;

    public GameObject RewardText;

    public Text targetText;

    public GameObject Targets, CityTargets, DinoHealth;

    /// <summary>
    /// Score earned in this scene only, kept apart from the cumulative "Score" pref.
    /// </summary>
    int localScore;
    #endregion
    #region UnityMethods
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }
    void Start () {

		// The parameterless AddTarget runs 0.5 s later and reads LevelManager's static task counts
		// at that moment.
		Invoke ("AddTarget", 0.5f);
        // Sound and Music are subscribed to the same events broadcast here, so these calls also
        // run them; they rewrite the same pref values and raise ClickSoundEvent.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
            EventManager.StopSoundsEvent(true);

        }
        else
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
            EventManager.StopSoundsEvent(false);
        }
        Debug.Log("Music pref : "+PlayerPrefs.GetInt("music"));
        if (PlayerPrefs.GetInt("music") == 1)
        {
            musicOn.SetActive(false);
            musicOff.SetActive(true);
            EventManager.StopMusicEvent(true);

        }
        else
        {
            musicOn.SetActive(true);
            musicOff.SetActive(false);
            EventManager.StopMusicEvent(false);
        }

    }

	#endregion
	#region Events
	/// <summary>
	/// Every subscription has a matching removal in OnDisable, so no handler stays on the static
	/// events after this object is disabled.
	/// </summary>
	void OnEnable () 
	{
		EventManager.SwitchToolControlsEvent += SwitchVehicleCoontrols;
		EventManager.StartEngineEvent += SetEngineStartButtons;
		EventManager.ParkingBarActiveEvent += ActiveParkingbar;
		EventManager.ParkingBarProgressEvent += ParkingBarProgress;
		EventManager.ObjectiveDialogeEvent += SetObjectDialoge;
		EventManager.GamePauseEvent += GamePause;
		EventManager.GameCompleteEvent += GameComplete;
		EventManager.GameFailEvent += GameFail;
		EventManager.GameTimeUpEvent += TimeUp;
		EventManager.HowToplayDialogeEvent += HowToplay;
		EventManager.ToolSelectEvent += EnableTool;
        EventManager.ShowHelpScreenEvent += ShowHelpScreen;
        EventManager.RateUSEvent += RateUsActive;
        EventManager.RateUSLikeitEvent += RateUsDeactive;
        // Both the "like it" and "not now" answers close the rate-us dialog.
        EventManager.RateUSNotNowEvent += RateUsDeactive;
        EventManager.StopSoundsEvent += Sound;
        EventManager.StopMusicEvent += Music;
        EventManager.ShowSettingDialogeEvent += SettingDialogeActive;
    }

	void OnDisable()
	{
		EventManager.SwitchToolControlsEvent -= SwitchVehicleCoontrols;
		EventManager.StartEngineEvent -= SetEngineStartButtons;
		EventManager.ParkingBarActiveEvent -= ActiveParkingbar;
		EventManager.ParkingBarProgressEvent -= ParkingBarProgress;
		EventManager.ObjectiveDialogeEvent -= SetObjectDialoge;
		EventManager.GamePauseEvent -= GamePause;
		EventManager.GameCompleteEvent -= GameComplete;
		EventManager.GameFailEvent -= GameFail;
		EventManager.GameTimeUpEvent -= TimeUp;
		EventManager.HowToplayDialogeEvent -= HowToplay;
		EventManager.ToolSelectEvent -= EnableTool;
        EventManager.ShowHelpScreenEvent -= ShowHelpScreen;
        EventManager.RateUSEvent -= RateUsActive;
        EventManager.RateUSLikeitEvent -= RateUsDeactive;
        EventManager.RateUSNotNowEvent -= RateUsDeactive;
        EventManager.StopSoundsEvent -= Sound;
        EventManager.StopMusicEvent -= Music;
        EventManager.ShowSettingDialogeEvent -= SettingDialogeActive;

    }

	void HowToplay (bool isActive)
	{
		// Unity's object truth test skips the call when the dialog reference is missing or
		// destroyed.
		if (HowToPlayDialoge)
			HowToPlayDialoge.SetActive (isActive);
	}

    void ShowHelpScreen(bool isActive)
    {
        helpScreen.SetActive(isActive);
    }

	void SwitchVehicleCoontrols (bool isToolControls)
	{
		if (isToolControls) {
            if (!helpScreenDone)
            {
                helpScreenDone = true;
                // Raising the event reaches ShowHelpScreen in this class and any other
                // subscribers.
                EventManager.ShowHelpScreenEvent(true);
            }
			VehicleControls.SetActive (false);
			VehicleToolControls.SetActive (true);
		} else {
			VehicleControls.SetActive (true);
			VehicleToolControls.SetActive (false);
		}
	}

	void EnableTool (int index)
	{
		// index must be a valid child index of VehicleToolControls; the tool is enabled without
		// hiding the others.
		VehicleToolControls.transform.GetChild (index).gameObject.SetActive (true);
	}

	void ActiveParkingbar (bool isActive)
	{
		parkingBar.SetActive (isActive);
	}

	void ParkingBarProgress (float progress)
	{
		value = progress;
		// Each event replaces the running fill or drain and starts again from the smallest step.
		CancelInvoke ("SmoothBarFillpos");
		CancelInvoke ("SmoothBarFillNeg");
		smooth = 0;
        // Zero or negative progress drains the bar. With a negative target, fill is always at
        // least the target, so draining runs until the fill falls below 0.01; from 0.5 that takes
        // about 99 ticks, near 10 s, because the step keeps growing.
        if (progress>0)
        {
		    InvokeRepeating ("SmoothBarFillpos", 0.1f, 0.1f);
        }
        else
        {
            value = progress;
            InvokeRepeating("SmoothBarFillNeg", 0.1f, 0.1f);
        }
	}
	void SmoothBarFillpos()
	{
		// smooth grows every tick from the last progress event, so each step is bigger than the
		// last: 0.0001, 0.0002, 0.0003 and so on.
		smooth += 0.0001f;	
        // Fill rises only while it is at or below the target, and the last step may overshoot it;
        // from 0 to a target of 0.5, the cumulative steps 0.0001·n(n+1)/2 pass 0.5 at n = 100,
        // about 10 s. Past the target, ticks keep running without changing the fill until a new
        // event arrives.
        if (parkingBar.transform.GetChild(0).GetComponent<Image>().fillAmount <= value)
        {
            isFilling = true;
            parkingBar.transform.GetChild(0).GetComponent<Image>().fillAmount += smooth;
		} else {
			isFilling = false;
		}
        // Reaching 0.9 counts as parked: the fill stops, the bar resets and the level completes.
        if (parkingBar.transform.GetChild(0).GetComponent<Image>().fillAmount >= 0.9f) {
            CancelInvoke ("SmoothBarFillpos");
            parkingBar.transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
			EventManager.GameCompleteEvent ();
		}
	}

	void SmoothBarFillNeg()
	{
		smooth += 0.0001f;	
        // The 0.01 floor stops draining near empty, whatever the target.
        if (parkingBar.transform.GetChild(0).GetComponent<Image>().fillAmount >= value && parkingBar.transform.GetChild(0).GetComponent<Image>().fillAmount >= 0.01f)
        {
            isDraining = true;
            parkingBar.transform.GetChild(0).GetComponent<Image>().fillAmount -= smooth;
		} else {
			isDraining = false;
		}
	}

	void SetEngineStartButtons (bool isActive)
	{
		EngineOnButton.SetActive (isActive);
	}

	void SetObjectDialoge (bool isActive, String text)
	{
		// true freezes time and plays zoomin; false restores time, plays zoomout and clears both
		// flags later.
		if (isActive) {
			Time.timeScale = 0f;
			ObjectiveDialoge.GetComponent<Animator> ().SetBool ("zoomin", true);
		} else {
			Time.timeScale = 1f;
			ObjectiveDialoge.GetComponent<Animator> ().SetBool ("zoomout", true);
			// Resets the flags once the current animator state's length in seconds has passed.
			Invoke ("ResetVeriable", ObjectiveDialoge.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).length);
		}
	}

	void ResetVeriable()
	{
		ObjectiveDialoge.GetComponent<Animator> ().SetBool ("zoomin", false);
		ObjectiveDialoge.GetComponent<Animator> ().SetBool ("zoomout", false);
	}

	void GamePause (bool ispause)
	{
		PauseDialoge.SetActive (ispause);
	}

	void GameComplete ()
	{

		GameCompleteDialoge.SetActive (true);
        // The key is built from the mode, so Modes 2 reads "mode2levelno"; a value of 10 or more
        // hides the next-level button.
        if (PlayerPrefs.GetInt ("mode" + PlayerPrefs.GetInt ("Modes") + "levelno") >= 10) {

            NextLevelButton.SetActive(false);
		}
	}

	void GameFail ()
	{
		GameFailDialoge.SetActive (true);
	}

	void TimeUp()
	{
		TimeUpDialoge.SetActive (true);
	}

	void RateUsActive()
	{
		RateUsDialoge.SetActive (true);
	}

	void RateUsDeactive()
	{
		RateUsDialoge.SetActive (false);
	}
    #endregion
    #region Button Methods


    /// <summary>
    /// Runs both as a button handler and as a StopSoundsEvent handler; true saves 1 (off). It does
    /// not stop audio itself, which SoundManager does on the same event, and the click is raised
    /// after the save, so it is heard only when sound ends up on.
    /// </summary>
    public void Sound(bool ispause)
    {
       
        if (ispause)
        {

            soundOn.SetActive(false);
            soundOff.SetActive(true);
            PlayerPrefs.SetInt("sound", 1);

        }
        else
        {

            soundOn.SetActive(true);
            soundOff.SetActive(false);
            PlayerPrefs.SetInt("sound", 0);

        }
        EventManager.ClickSoundEvent();

    }

    public void Music(bool ispause)
    {
        

        // Here the click comes before the pref write, and only the sound pref decides whether it
        // is heard.
        EventManager.ClickSoundEvent();
        if (ispause)
        {


            musicOn.SetActive(false);
            musicOff.SetActive(true);
            PlayerPrefs.SetInt("music", 1);
        }
        else
        {

            musicOn.SetActive(true);
            musicOff.SetActive(false);
            PlayerPrefs.SetInt("music", 0);

        }
    }


    public void SettingDialogeActive()
    {      
        // Toggles the dialog and pauses time while it is open.
        SettingDialoge.SetActive(!SettingDialoge.activeSelf);

        if (SettingDialoge.activeSelf)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }
    }

    #endregion

    #region Target

    /// <summary>
    /// For example, a score of 50 with a stored "Score" of 200 shows "+ 50", saves 250 and adds 50
    /// to the scene total shown in ScoreText.
    /// </summary>
    public void SetScoreText(int score)
    {
        RewardText.GetComponent<Animation>().Play();
        RewardText.GetComponent<Text>().text = "+ " + score.ToString();
        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score);
        localScore += score;
        ScoreText.text = localScore.ToString();
    }

    public void AddTarget()
    {
        Debug.Log("add task");
        targetText.text = LevelManager.levelTasks + " / " + LevelManager.totalTasks;
    }

    public void AddTarget(AnimalType animal,int totalCount,int localCount)
    {
        
        // The AnimalType value is used as a child index, so the children of Targets must follow
        // the enum's order; note that the arguments run total first, then local.
        Targets.transform.GetChild((int)animal).GetComponent<Text>().text = localCount + " / " + totalCount.ToString();
    }
  	
    public void SetDinoHealth(float health)
    {
        // health is an amount subtracted from the fill. Image clamps the result at 0, so a fill of
        // 0.3 hit by 0.4 becomes 0 and raises GameFailEvent, and every later call at 0 raises it
        // again.
        DinoHealth.GetComponent<Image>().fillAmount -= health;
        if (DinoHealth.GetComponent<Image>().fillAmount <= 0f)
        {
            EventManager.GameFailEvent();
        }
    }

    public void AddCityTargets(ObjectTypes objectType,int localCount,int totalCount)
    {
        // The ObjectTypes value selects the child of CityTargets; the arguments here run local
        // first, then total, unlike the AnimalType overload.
        CityTargets.transform.GetChild((int)objectType).GetComponent<Text>().text = localCount + " / " + totalCount.ToString();
    }


    #endregion
}
