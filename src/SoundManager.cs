/*
 * Owns two audio sources: background music, governed by the "music" pref, and a general source for
 * effects, governed by "sound", where 1 means off. Start applies the prefs once. While enabled,
 * the class follows EventManager events for clicks, game pause and the sound and music toggles.
 * Effect methods play one-shot clips only while sound is 0.
 */
using UnityEngine;
using System.Collections.Generic;       //Allows us to use Lists. 
using UnityEngine.UI;                   //Allows us to use UI.
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class SoundManager : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake without checks, so if several exist the last one to wake is the instance.
    /// </summary>
    public static SoundManager instance = null;
    #region Sound Settings
    public AudioSource backGroundMusicSource;
    public AudioSource generalMusicSource;
    public AudioClip hitSound, treeHitSound, destroyBuildingSound, clickSound;
    /// <summary>
    /// Indexed directly by RoarDino's player argument.
    /// </summary>
    public AudioClip[] Roar1;
    #endregion
    // Use this for initialization
    void Awake () {
        instance = this;
    }
    void Start()
    {
        if (PlayerPrefs.GetInt("music") == 1)
        {
            backGroundMusicSource.Stop();

        }
        else
        {
            backGroundMusicSource.Play();
        }

        if (PlayerPrefs.GetInt("sound") == 1)
        {
            generalMusicSource.Stop();
        }
        else
        {
            generalMusicSource.Play();
        }
    }

    void OnEnable()
    {
        EventManager.ClickSoundEvent += ClickSoundPlay;
        EventManager.GamePauseEvent += StopAllSounds;
        EventManager.StopSoundsEvent += PauseSounds;
        EventManager.StopMusicEvent += PauseMusic;
    }

    void OnDisable()
    {
        EventManager.ClickSoundEvent -= ClickSoundPlay;
        EventManager.GamePauseEvent -= StopAllSounds;
        EventManager.StopSoundsEvent -= PauseSounds;
        EventManager.StopMusicEvent -= PauseMusic;
    }

    /// <summary>
    /// true stops both sources; false restarts only the sources whose pref is not 1, so a pause and
    /// resume cannot switch on audio the player turned off.
    /// </summary>
    void StopAllSounds(bool isStop)
    {
        if (isStop)
        {
            backGroundMusicSource.Stop();
            generalMusicSource.Stop();
        }
        else
        {
            if (PlayerPrefs.GetInt("music") != 1)
            {
                backGroundMusicSource.Play();
            }

            if (PlayerPrefs.GetInt("sound") != 1)
            {
                generalMusicSource.Play();
            }
        }
    }

    /// <summary>
    /// Ignores the prefs; callers pass the state to apply, with true meaning stop.
    /// </summary>
    void PauseSounds(bool isPause)
    {
        if (isPause)
        {
            Debug.Log("pause sound");
            generalMusicSource.Stop();
        }
        else
        {
            
            generalMusicSource.Play();
           
        }
    }
    void PauseMusic(bool isPause)
    {
        if (isPause)
        {
            backGroundMusicSource.Stop();
        }
        else
        {
            backGroundMusicSource.Play();
        }
    }
    /// <summary>
    /// Because this checks the pref at call time, a click raised right after a toggle reflects the
    /// new setting.
    /// </summary>
    void ClickSoundPlay()
    {
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            generalMusicSource.PlayOneShot(clickSound);
        }
    }
    
    public void HitSound()
    {
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            generalMusicSource.PlayOneShot(hitSound);
        }
    }

    public void TreeHitSound()
    {
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            generalMusicSource.PlayOneShot(treeHitSound);
        }
    }
    public void DestroyBuildingSound()
    {
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            generalMusicSource.PlayOneShot(destroyBuildingSound);
        }
    }


    /// <summary>
    /// player must be a valid index into Roar1, or an IndexOutOfRangeException is thrown.
    /// </summary>
    public void RoarDino(int player)
    {
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            generalMusicSource.PlayOneShot(Roar1[player]);
        }
    }




}
