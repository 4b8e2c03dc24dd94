using System;
using UnityEngine;
// Stand-in for the game's ads service: there is no ads service here. An interstitial is printed as shown
// unless the remove-ads purchase set PlayerPrefs remove_ads to 1; a rewarded ad is printed as shown and
// then rewards, as a finished ad would.
public class AdsControl : MonoBehaviour {
    public static AdsControl Instance;
    private void Awake () {
        Instance = this;
        DontDestroyOnLoad (gameObject);
    }
    public void ShowAdUnit () {
        if (PlayerPrefs.GetInt ("remove_ads") != 1)
            Debug.Log ("Ads: interstitial shown");
    }
    public void ShowReward (Action onDone, Action onFail) {
        Debug.Log ("Ads: rewarded ad shown");
        onDone ();
    }
}
