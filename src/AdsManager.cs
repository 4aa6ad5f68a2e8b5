using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using ChartboostSDK;

/// <summary>
/// The game's link to its ad networks, on the Splash scene's AdsManager object and kept across scene
/// loads. Ad callbacks may arrive off the main thread, so rewards only raise flags that the screens
/// clear and grant in their Update.
/// </summary>
public class AdsManager : MonoBehaviour {

	public	static	AdsManager			instance;

	[Header ("Reward Flags")]
	[Space  (2)]
	public	bool						gameplayNativeReward;
	public	bool						skipLevelReward;
	public	bool						doubleReward;
	public	bool						mainMenuReward;
	public	bool						levelSelectionReward;

	[Header ("AdMob")]
	[Space  (2)]
	public	RewardBasedVideoAd			rewardBasedVideo;
	private	InterstitialAd				admobInterstitial;
	private	BannerView					admobBanner;
	/// <summary>
	/// The caller's number for the AdMob video being shown: 1 respawn, 2 skip level, 3 double
	/// reward, 5 main menu, 6 level selection.
	/// </summary>
	private	int							admobRewardFor;

	private void Awake () {
		instance	= this;
		// MainMenu calls the manager in its Awake, so it must outlive the Splash scene.
		DontDestroyOnLoad (gameObject);
		rewardBasedVideo					= new RewardBasedVideoAd ();
		rewardBasedVideo.OnAdRewarded		+= AdmobRewarded;
		admobInterstitial					= new InterstitialAd ();
		admobBanner							= new BannerView ();
	}

	public void ShowAdmobRewardBasedVideo (int rewardFor) {
		admobRewardFor	= rewardFor;
		if (rewardBasedVideo.IsLoaded ()) {
			rewardBasedVideo.Show ();
		}
	}

	private void AdmobRewarded (object sender, Reward reward) {
		if (admobRewardFor == 1) {
			gameplayNativeReward	= true;
		}
		else if (admobRewardFor == 2) {
			skipLevelReward			= true;
		}
		else if (admobRewardFor == 3) {
			doubleReward			= true;
		}
		else if (admobRewardFor == 5) {
			mainMenuReward			= true;
		}
		else if (admobRewardFor == 6) {
			levelSelectionReward	= true;
		}
	}

	public void ShowUnityRewardedVideoForRespawn () {
		ShowUnityRewardedVideo (() => gameplayNativeReward = true);
	}

	public void ShowUnityRewardedVideoForSkipLevel () {
		ShowUnityRewardedVideo (() => skipLevelReward = true);
	}

	public void ShowUnityRewardedVideoForDoubleReward () {
		ShowUnityRewardedVideo (() => doubleReward = true);
	}

	public void ShowUnityRewardedVideoForMainMenu () {
		ShowUnityRewardedVideo (() => mainMenuReward = true);
	}

	public void ShowUnityRewardedVideoForLevelSelection () {
		ShowUnityRewardedVideo (() => levelSelectionReward = true);
	}

	/// <summary>
	/// The flag is raised only when the video was watched to the end.
	/// </summary>
	private void ShowUnityRewardedVideo (System.Action rewarded) {
		ShowOptions	options	= new ShowOptions ();
		options.resultCallback	= result => {
			if (result == ShowResult.Finished) {
				rewarded ();
			}
		};
		Advertisement.Show ("rewardedVideo", options);
	}

	public void ShowUnityAd () {
		Advertisement.Show ("video");
	}

	public void ShowAdmobInterstitial () {
		if (admobInterstitial.IsLoaded ()) {
			admobInterstitial.Show ();
		}
	}

	public void ShowChartboostInterstitial () {
		Chartboost.showInterstitial (CBLocation.Default);
	}

	public void HideAdmobBanner () {
		admobBanner.Hide ();
	}
}
