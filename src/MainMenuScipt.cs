/*
 * Runs the main menu: it seeds default traction, sound and music preferences in PlayerPrefs,
 * mirrors them onto on/off indicator objects and broadcasts them through EventManager, and answers
 * button callbacks for play, settings, exit and external links. Sound and music use 0 for on and 1
 * for off, and traction uses 1 or 2. Start must write the defaults before DefaultSet reads them.
 * Ads go through AdsManager.instance, and exitad and isAdDone limit how often the exit and play
 * paths show one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuScipt : MonoBehaviour
{

    public SoundManager sound;
    public GameObject splash;
    public GameObject SettingDialoge;

    /// <summary>
    /// Exactly one of these is shown: TAuto for traction 1 (or any value other than 2), TManual for
    /// traction 2.
    /// </summary>
    public GameObject TAuto, TManual;
    public GameObject soundOn, soundOff, musicOn, musicOff;
    public GameObject ExitDialoge;
    /// <summary>
    /// Static, so it keeps its value across scene loads; the splash plays on each menu start until
    /// one full 2.5 s run has set it.
    /// </summary>
    public static bool isSplashShown = false;
    /// <summary>
    /// Set when Escape opens the exit dialog and shows an ad; ExitYes and ExitNo clear it, so the
    /// next Escape-opened dialog shows an ad again.
    /// </summary>
    private bool exitad;
    /// <summary>
    /// Per instance, so Play shows an ad at most once each time the menu scene is loaded.
    /// </summary>
    private bool isAdDone;

    // Use this for initialization
    void Start()
    {
        // Each key is written only when absent, so saved choices survive restarts; the defaults
        // are traction 1 and sound and music on (0).
        if (!PlayerPrefs.HasKey("traction"))
        {
            PlayerPrefs.SetInt("traction", 1);
        }
        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 0);
        }
        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetInt("music", 0);
        }
        DefaultSet();
        if (!isSplashShown)
        {
            StartCoroutine(splashdisable());
        }
    }

    void Update()
    {
        // The first Escape opens the exit dialog, and a second Escape while it is open quits.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ExitDialoge.activeSelf)
            {
                Application.Quit();
            }
            else
            {
                ExitDialoge.SetActive(true);
                if (!exitad)
                {
                    exitad = true;
                    AdsManager.instance.ShowAppLovin();
                }
            }
           
        }
    }
    /// <summary>
    /// Unlike the Escape path, this shows an ad on every call and does not check or set exitad.
    /// </summary>
    public void ExitBtn()
    {
        ExitDialoge.SetActive(true);
        AdsManager.instance.ShowAppLovin();
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the splash stays up for 2.5 s at timeScale 1.
    /// </summary>
    IEnumerator splashdisable()
    {
        splash.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        isSplashShown = true;
        splash.SetActive(false);
    }
    /// <summary>
    /// Undoes the 0.8 press scale applied by PlayClicked, MoreApps and feedBack.
    /// </summary>
    public void buttonUnPress(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1, 1, 1);
    }
    public void PlayClicked(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        EventManager.ClickSoundEvent();
        GetComponent<Animator>().SetBool("out", true);
        // The delay is the length of layer 0's current state at the moment of the click plus 0.1
        // s; for example, a 0.5 s state loads the next scene after 0.6 s.
        Invoke("SceneChange",GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length+0.1f);
        if (!isAdDone)
        {
            isAdDone = true;
            AdsManager.instance.ShowAppLovin();
        }
    }

    void SceneChange()
    {
        // Loads the scene at build index 1.
        Application.LoadLevel(1);
    }

    public void MoreApps(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        EventManager.ClickSoundEvent();
        AdsManager.instance.MoreApps();
    }

    public void feedBack(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        EventManager.ClickSoundEvent();
        AdsManager.instance.RateUs();
    }

    public void ProLink()
    {
        EventManager.ClickSoundEvent();
        Application.OpenURL("https://store.example/app/pro-version");
    }

    public void SettingBtn()
    {
        EventManager.ClickSoundEvent();
        SettingDialoge.SetActive(true);
        // The dialog is activated first so its Animator can receive the in/out flags.
        SettingDialoge.GetComponent<Animator>().SetBool("in", true);
        SettingDialoge.GetComponent<Animator>().SetBool("out", false);
    }

    public void SettingDialogeClose()
    {
        EventManager.ClickSoundEvent();
        SettingDialoge.GetComponent<Animator>().SetBool("in", false);
        SettingDialoge.GetComponent<Animator>().SetBool("out", true);
        // The deactivation waits for the length of this menu object's own current animator state,
        // not the dialog's.
        Invoke("DisableSettingDialoge", GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
    }

    void DisableSettingDialoge()
    {
        SettingDialoge.SetActive(false);
    }
    /// <summary>
    /// Any traction value other than 2 shows Auto; a sound or music value of 1 shows Off and
    /// broadcasts true, meaning stop, and any other value shows On and broadcasts false.
    /// </summary>
    public void DefaultSet()
    {
        if (PlayerPrefs.GetInt("traction") == 2)
        {

            TAuto.SetActive(false);
            TManual.SetActive(true);
        }
        else
        {
            TAuto.SetActive(true);
            TManual.SetActive(false);
        }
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

    /// <summary>
    /// Flips 1 to 2, and anything else, including 2, becomes 1.
    /// </summary>
    public void TransmissionNext()
    {
        EventManager.ClickSoundEvent();
        if (PlayerPrefs.GetInt("traction") == 1)
        {
            TAuto.SetActive(false);
            TManual.SetActive(true);

            PlayerPrefs.SetInt("traction", 2);
        }
        else
        {
            TAuto.SetActive(true);
            TManual.SetActive(false);
            PlayerPrefs.SetInt("traction", 1);
        }
        Debug.Log("traction : " + PlayerPrefs.GetInt("traction"));
    }

    /// <summary>
    /// The click is raised after the new value is saved, and SoundManager plays clicks only while
    /// sound is 0, so it is heard when sound is switched on but not when it is switched off.
    /// </summary>
    public void SoundBtn()
    {
        if (PlayerPrefs.GetInt("sound") == 0)
        {

            soundOn.SetActive(false);
            soundOff.SetActive(true);
            PlayerPrefs.SetInt("sound", 1);
            EventManager.StopSoundsEvent(true);

        }
        else
        {

            soundOn.SetActive(true);
            soundOff.SetActive(false);
            PlayerPrefs.SetInt("sound", 0); 
            EventManager.StopSoundsEvent(false);

        }
        EventManager.ClickSoundEvent();
    }

    public void MusicBtn()
    {
        // Music does not gate the click; only the sound setting does.
        EventManager.ClickSoundEvent();
        if (PlayerPrefs.GetInt("music") == 0)
        {


            musicOn.SetActive(false);
            musicOff.SetActive(true);
            PlayerPrefs.SetInt("music", 1);
            EventManager.StopMusicEvent(true);
        }
        else
        {

            musicOn.SetActive(true);
            musicOff.SetActive(false);
            PlayerPrefs.SetInt("music", 0); 
            EventManager.StopMusicEvent(false);
        }
    }

    public void ExitYes()
    {
        exitad = false;
        EventManager.ClickSoundEvent();
        Application.Quit();
    }

    /// <summary>
    /// Clearing exitad lets the next Escape that opens the dialog show an ad again.
    /// </summary>
    public void ExitNo()
    {
        exitad = false;

        EventManager.ClickSoundEvent();

        ExitDialoge.SetActive(false);
    }
    /// <summary>
    /// The URL comes from the string argument set on the UI button.
    /// </summary>
    public void OpenOtherLink(string url)
    {
        EventManager.ClickSoundEvent();
        Application.OpenURL(url);
    }
}
