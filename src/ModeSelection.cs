/*
 * Handles the mode selection scene: it stores the chosen mode in the "Modes" pref (City 1, Jungle
 * 2, defaulting to 1) and moves between scenes by build index. Escape and Back load the index one
 * lower, and Play loads the index one higher after a loading bar or an animation delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ModeSelection : MonoBehaviour
{
	public GameObject loading;
	/// <summary>
	/// loadlevel fills this bar from whatever value it starts at.
	/// </summary>
	public Image loadingbar;

    public SoundManager sound;


		// Use this for initialization
		void Start ()
		{
        // Written only when absent, so a previous choice is kept.
        if (!PlayerPrefs.HasKey("Modes")) {
			PlayerPrefs.SetInt ("Modes", 1);
		}
		}
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{

            Application.LoadLevel(Application.loadedLevel - 1);
		}
	}
	public void City ()
	{
		EventManager.ClickSoundEvent ();
        PlayerPrefs.SetInt ("Modes", 1);

	}

	public void Jungle ()
	{
		EventManager.ClickSoundEvent ();
        PlayerPrefs.SetInt ("Modes", 2);


	}

	public void Back ()
	{
		EventManager.ClickSoundEvent ();
        Application.LoadLevel(Application.loadedLevel - 1);
	}

	public void Play ()
	{
		EventManager.ClickSoundEvent ();
        loading.SetActive (true);
		// Two load paths: the bar reaching full and SceneChange after the animator delay; whichever
		// ends first loads level selection, one scene ahead.
		StartCoroutine (loadlevel ());
        GetComponent<Animator>().SetBool("out", true);
        StartCoroutine(SceneChange(1));

    }
    /// <summary>
    /// Each run waits 0.02 s, adds 0.01 and starts a new run; Image clamps fillAmount to 0–1, so
    /// from 0 the bar reaches 1 after about 100 steps, roughly 2 s plus frame delays.
    /// </summary>
    IEnumerator loadlevel()
		{
			
			yield return new WaitForSeconds(0.02f);
			if (loadingbar.fillAmount != 1) {
				loadingbar.fillAmount +=0.01f;
				StartCoroutine (loadlevel ());
			} else {
				// Stopping all coroutines also cancels the pending SceneChange, so this path
				// issues the only load.
				StopAllCoroutines ();
				Application.LoadLevel (Application.loadedLevel + 1);
			}


        }

    IEnumerator SceneChange(int num)
    {
        // Waits for the current animator state's length in seconds.
        yield return new WaitForSeconds(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
		// Only num 1 loads; any other value just ends the coroutine.
		if (num == 1) {
			Application.LoadLevel (Application.loadedLevel + num);
		}
    }
    public void OpenOtherLink(string url)
    {
        EventManager.ClickSoundEvent();
        Application.OpenURL(url);
    }
}
