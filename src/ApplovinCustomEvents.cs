using UnityEngine;

public class ApplovinCustomEvents : MonoBehaviour {

    
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Most events are matched with Contains, but the load failure needs an exact string match.
	/// </summary>
	void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("DISPLAYEDINTER")) // An ad was shown.  Pause the game.
        {
            Debug.Log("Applovin Ad was shown pause the game");
            // Sound is muted while the ad shows and set back to 1 on close, not to its earlier
            // level.
            AudioListener.volume = 0;
        }
        else if (ev.Contains("HIDDENINTER")) // Ad ad was closed.  Resume the game.
        {
            Debug.Log("Applovin ad is closed");
            AudioListener.volume = 1;
            AppLovin.PreloadInterstitial();
        }
        else if (ev.Contains("LOADEDINTER")) // An ad was loaded.  Simply log the load.
        {
            Debug.Log("An applovin interstitial ad was successfully loaded.");
        }
        else if (string.Equals(ev, "LOADINTERFAILED")) // An ad failed to load.  Simply log the load failure.
        {
            Debug.Log("An applovin interstitial ad failed to load.");
            AppLovin.PreloadInterstitial();

            //show here adcoloy adds
            if (AdsManager.instance.isAdcolonyAdded)
            {
                AdsManager.instance.ShowAdcoloy_Interstitial();
            }
        }
    }
}
