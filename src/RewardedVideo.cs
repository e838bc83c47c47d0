/*
 * Keeps one persistent object that loads and shows rewarded video ads through the Google Mobile
 * Ads plugin. Start subscribes the handlers and requests an ad two seconds later.
 * showAdmobRewardedVideo shows the ad when one is loaded and otherwise hands off to
 * GamePlayManager.ShowRewardedAd. The reward handler advances the level and returns to level
 * selection.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class RewardedVideo : MonoBehaviour {

	public static RewardedVideo instance = null;

	RewardBasedVideoAd rewardBasedVideoAd;
	bool oneTimeCheck = false;

	void Awake()
	{
		// A second copy created when a scene loads again is destroyed, so instance keeps pointing
		// at the first one.
		if (instance == null)        
			instance = this;
		else if(instance != this)
			Destroy(gameObject);  

		DontDestroyOnLoad(gameObject);
	}

	// Use this for initialization
	void Start () {
		rewardBasedVideoAd = RewardBasedVideoAd.Instance;
		Invoke ("RequestRewardBasedVideo", 2);
		rewardBasedVideoAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideoAd.OnAdLoaded += HandleOnAdLoaded;
		rewardBasedVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
	}

	public void RequestRewardBasedVideo()
	{
		string adUnitId = GameConstants.AdmobRewardedVideoID;
		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideoAd.LoadAd (request, adUnitId);
	}

	public void showAdmobRewardedVideo()
    {
        // Both this method and the reward handler look up the GamePlayManager at call time,
        // because this object outlives the scenes that contain one.
        GamePlayManager gamePlayManager = FindObjectOfType<GamePlayManager>();
        if (rewardBasedVideoAd.IsLoaded())
            rewardBasedVideoAd.Show();
        else
            gamePlayManager.ShowRewardedAd();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        GamePlayManager gamePlayManager = FindObjectOfType<GamePlayManager>();
        Debug.Log("Unity AdmobRewardGiven");
        gamePlayManager.nextLevel();
        Application.LoadLevel("LevelSelection");
        Analytics.LogEvent("RewardedVideo", "AdMobSkipLevel", GameConstants.activeLevel);
    }

    /// <summary>
    /// A load failure is only logged; nothing here requests another ad.
    /// </summary>
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Admob RewardedVideo FailedToLoad");
        Debug.Log("Admob RewardedVideo FailedToLoad 2");
    }

    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        Debug.Log("OnAdLoaded event received.");
        Debug.Log("OnAdLoaded event received. 2");
    }
}
