/*
 * Runs the level selection screen. On Start it shows lock overlays for the levels not yet unlocked
 * in the current mode and shows an interstitial ad. Choosing a level saves it as the mode's
 * levelno and loads a scene by build index offset: one ahead for city mode (Modes 1) and two ahead
 * otherwise. Escape and Back load the previous build index. The press handlers shrink a button to
 * 0.8 and ButtonReleased sets it back to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {

	public GameObject levelsLock;
	public SoundManager sound;
	public GameObject lockDialog;
	public GameObject loading;
	public Image loadingbar;
	public GameObject levelsPanel1;
	public GameObject levelsPanel2;
	void Start()
	{
		SetLock ();
		AdsManager.instance.ShowInterstitial ();
	}
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel (Application.loadedLevel - 1);
		}
	}

	//-----------------------------------------------------

	void SetLock () 
	{
		
		// On the first visit in a mode, only level 1 is unlocked.
		if (!PlayerPrefs.HasKey (("mode"+PlayerPrefs.GetInt("Modes"))+"unlocklevelno")) 
		{
			PlayerPrefs.SetInt (("mode"+PlayerPrefs.GetInt("Modes"))+"unlocklevelno", 1);
		}
		
		// Overlay children are numbered from 0 while levels start at 1, so child i covers level
		// i+1; with unlock 3, children 3 to 9 turn on, locking levels 4 to 10.
		for (int i = PlayerPrefs.GetInt (("mode"+PlayerPrefs.GetInt("Modes"))+"unlocklevelno"); i < 10; i++) 
		{
			levelsLock.transform.GetChild(i).gameObject.SetActive(true);
		}
	}
	public void LevelSelect(int levelnum)
	{
		EventManager.ClickSoundEvent.Invoke ();
		// LevelManager.Start reads this key in the scene that loads next.
		PlayerPrefs.SetInt (("mode" + PlayerPrefs.GetInt ("Modes") + "levelno"),levelnum);
		loading.SetActive (true);
		if (PlayerPrefs.GetInt ("Modes") == 1) {
			Application.LoadLevel (Application.loadedLevel + 1);
		} else {
			Application.LoadLevel (Application.loadedLevel + 2);
		}
	}
	public void LockClicked()
	{
		EventManager.ClickSoundEvent.Invoke ();
	}
	public void LockDialogeOkBtn(GameObject obj)
	{
		EventManager.ClickSoundEvent.Invoke ();
		obj.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		lockDialog.SetActive (false);
	}
	public void Start(GameObject obj)
	{	EventManager.ClickSoundEvent.Invoke ();
		obj.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
	}

	/// <summary>
	/// This adds 0.01 to the fill every 0.02 s and restarts itself until fillAmount is 1, about 100
	/// steps from empty, and then loads the next build index.
	/// </summary>
	IEnumerator loadlevel()
	{
		yield return new WaitForSeconds (0.02f);
		if (loadingbar.fillAmount != 1)
		{
			loadingbar.fillAmount += 0.01f;
			StartCoroutine (loadlevel ());
		} else {
			StopAllCoroutines ();
			Application.LoadLevel (Application.loadedLevel + 1);
		}

	}
	public void BackClicked(GameObject obj)
	{EventManager.ClickSoundEvent.Invoke ();
		obj.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		Application.LoadLevel (Application.loadedLevel - 1);
	}
	public void ButtonReleased(GameObject obj)
	{
		obj.transform.localScale = new Vector3 (1f, 1f, 1f);
	}
}
