/*
 * Runs one play session of a level, from the objective screen to a win, a loss or a retry.
 * LevelManager.Start passes in the level's cash, time limit, objective and spawn point through
 * SetCurrentLevelObjective. OkButton then spawns the chosen character, links the camera, HUD and
 * health bar to it, enables the enemies and starts the countdown. Update ticks TimeDown and
 * consumes reward flags raised on AdsManager, while the end screens stop the clock and nearly
 * freeze time. Menu buttons restore the time scale and reload a scene, first showing an
 * interstitial from a static rotation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using CoverShooter;

public class GameStateManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake; LevelManager.Start reaches the manager through it, so it must be set
	/// before any level's Start runs.
	/// </summary>
	public static	GameStateManager	instance;
	/// <summary>
	/// Static, so it keeps counting across scene reloads within a run.
	/// </summary>
	public			static	int			rateScreenCounter							= 1;
	private	LevelManager	currentActiveLevel;

	[Header ("Common Objects")]
	[Space  (2)]
	public	AudioSource					buttonAudioSource;
	public	AudioSource					bgMusicAudioSource;

	[Header ("Objective")]
	[Space  (2)]
	private	bool						isSkippedCutScene							= false;
	public	GameObject					gameObjectiveScreen;
	public	GameObject					skipButton;
	public	GameObject					gameObjectivePanelWithoutCutScene;
	public	TextTyper					objectiveTextTyper;
	public	TextTyper					objectiveTextTyperwithOutCutScene;

	[Header ("General Game Play")]
	[Space  (2)]
	public	GameObject[]				noAdButton;
	public	GameObject					pauseButton;
	public	GameObject					timeBar;
	public	GameObject 					gameControlScreen;

	private	string						objectiveText;
	private	bool						useTimeLimit;
	public	Text						timeText;
	/// <summary>
	/// Countdown state: replaced by SetCurrentLevelObjective, then reduced by TimeDown, with
	/// seconds falling from 59 to 0 inside each minute.
	/// </summary>
	private	float						seconds										= 59;
	private	float						minutes;
	public	GameObject[]				players;
	public	GameObject					playerCam;
	public	GameObject					actorHud;
	public	GameObject					healthbar;
	public	GameObject					customGranede;
	private	GameObject 					currentPlayer;
	private	Transform					playerSpawnPoint;
	private	AudioSource					source;
	public	AudioClip					winEffect;
	public	AudioClip					loseEffect;
	public	AudioClip					alarm;
	private	bool						alarmCheck;

	[Header ("Pause Menu")]
	[Space  (2)]
	public	GameObject					gamePauseScreen;
	/// <summary>
	/// Gates TimeDown: false at start and on a win or loss, true after OkButton, ResumeGame or a
	/// respawn. PauseGame leaves it true and relies on the near-zero time scale to shrink
	/// deltaTime.
	/// </summary>
	private	bool						timeCheck;
	public	Toggle						ambientSound;
	public	Toggle						ambientMusic;
	public	Toggle						amplifyColor;

	[Header ("Level Completed")]
	[Space  (2)]
	public	GameObject					levelCompletedScreen;
	public	GameObject					gameRateScreen;
	private	int							levelCash;
	public	Text						currentEarnedCash;
	public	GameObject					nextButton;
	public	GameObject					doubleRewardBtn;

	[Header ("Level Failed")]
	[Space  (2)]
	public	GameObject					levelFailScreen;
	public	GameObject					levelFailWait;
	public	GameObject					levelFailFinal;
	public	Text						timesUpText;

	[Header ("Minimap")]
	[Space  (2)]
	public	GameObject					miniMap;
	private	bool						useMinimap;

	[Header ("In App Menus")]
	[Space  (2)]
	private	GameObject					whatNotToHide;
	public	GameObject					noAdsPanel;
	public	GameObject					skipLevel;
	public	GameObject					removeAds;
	public	GameObject					doubleReward;
	/// <summary>
	/// Static position 0, 1 or 2 in the DisplayAds rotation, kept across scene reloads.
	/// </summary>
	public	static		int				adsCounter									= 0;
	public	InfoDialoge					infoDialoge;

	[Header ("Loading")]
	[Space  (2)]
	public	string						canvasSceneName								= "Menus";
	private	AsyncOperation				ao;
	public	GameObject					loading;
	public	Image						loadingRadial;
	public	Text						loadingText;

	private	int							EpisodeOneID;
	private	int							EpisodeTwoID;
	private	int							EpisodeThreeID;

	private	ThirdPersonCamera			thirdPersonCamera;


	private void Awake () {
		instance	= this;
	}

	private void OnEnable () {

		// Radial is a static event, so it keeps a reference to this manager until OnDisable
		// removes it.
		LeveFailWaitRadial.Radial	+= LevelFailedFinal;
		InitializeSettings ();
		isSkippedCutScene	= false;
		CheckForAdButton ();

	}

	private void OnDisable () {

		LeveFailWaitRadial.Radial	-= LevelFailedFinal;

	}
	

	public void Start () {

		timeCheck	= false;

		source	= GetComponent <AudioSource> ();
		timeBar.SetActive (false);
		pauseButton.SetActive (false);
		gameControlScreen.SetActive (false);

	}

	/// <summary>
	/// Cut-scene variant. It stores the settings that OkButton and TimeDown read later, then opens
	/// the objective screen over the cut scene.
	/// </summary>
	public void SetCurrentLevelObjective (int getLevelCash, bool getUseTime, float getSeconds, float getMinutes, string getLevelObj, bool canSkipCutScene, float getSkipTime, bool useMap, LevelManager currentLevel, Transform spawnPoint) {
		
		// Normal time here makes the Invoke delay below and the countdown run at real speed.
		Time.timeScale		= 1;

		useTimeLimit		= getUseTime;
		levelCash			= getLevelCash;
		seconds				= getSeconds;
		minutes				= getMinutes;
		useMinimap			= useMap;
		objectiveText		= getLevelObj;
		currentActiveLevel	= currentLevel;
		playerSpawnPoint	= spawnPoint;

		gameObjectiveScreen.SetActive (true);
		if (!canSkipCutScene) {
			// When the flag is false, the skip button is removed after getSkipTime seconds; with
			// LevelManager's default skipTime of 4, it goes four seconds in.
			Invoke ("CutSceneCompleted", getSkipTime);
		}
	}

	/// <summary>
	/// Variant for levels without a cut scene: the skip button is hidden at once and the objective
	/// text starts typing immediately.
	/// </summary>
	public void SetCurrentLevelObjective (int getLevelCash, bool getUseTime, float getSeconds, float getMinutes, string getLevelObj, bool useMap, LevelManager currentLevel, Transform spawnPoint) {
		
		Time.timeScale		= 1;

		useTimeLimit		= getUseTime;
		levelCash			= getLevelCash;
		seconds				= getSeconds;
		minutes				= getMinutes;
		useMinimap			= useMap;
		objectiveText		= getLevelObj;
		currentActiveLevel	= currentLevel;
		playerSpawnPoint	= spawnPoint;

		gameObjectiveScreen.SetActive (true);
		skipButton.SetActive (false);
		gameObjectivePanelWithoutCutScene.SetActive (true);
		objectiveTextTyperwithOutCutScene.StartTexting (objectiveText);
	}

	public void CutSceneCompleted () {
		// isSkippedCutScene makes this run once per enable, whichever caller reaches it first.
		if (!isSkippedCutScene) {
			isSkippedCutScene	= true;
			skipButton.SetActive (false);
		}
	}

	private void Update () {

		if (useTimeLimit) {
			TimeDown ();
		}

		// AdsManager signals finished rewarded videos by raising flags; each flag is cleared
		// before its handler runs, so one reward is applied once.
		if (AdsManager.instance != null) {
			if (AdsManager.instance.gameplayNativeReward) {
				AdsManager.instance.gameplayNativeReward		= false;
				GoogleReawardPlayerNative ();
			}
			if (AdsManager.instance.skipLevelReward) {
				AdsManager.instance.skipLevelReward				= false;
				GoogleRewardSkipLevel ();
			}
			if (AdsManager.instance.doubleReward) {
				AdsManager.instance.doubleReward				= false;
				GoogleRewardDouble ();
			}
		}
	}

	private void LevelFailedFinal () {
		levelFailScreen.SetActive (true);
		levelFailWait.SetActive (false);
		levelFailFinal.SetActive (true);
		// A near-zero scale stops gameplay without reaching 0; Invoke and WaitForSeconds delays
		// barely advance until a later call restores 1.
		Time.timeScale		= 0.0000001f;
		timeCheck			= false;
		levelFailScreen.SetActive (true);
		timesUpText.gameObject.SetActive (false);
	}

	/// <summary>
	/// First stage of failure: it shows the wait panel, not the final one. LeveFailWaitRadial's
	/// Radial event later calls LevelFailedFinal through the subscription made in OnEnable.
	/// </summary>
	public void LevelFailed () {
		timeCheck			= false;
		levelFailScreen.SetActive (true);
		levelFailFinal.SetActive (false);
		levelFailWait.SetActive (true);
	}

	/// <summary>
	/// Tries Unity Ads, then an AdMob rewarded video, and otherwise shows a message that also
	/// closes skipLevel when dismissed; RespawnPlayer runs right after in every case.
	/// </summary>
	public void WatchVideoForRespawn () {
		if (Advertisement.IsReady ()) {
			AdsManager.instance.ShowUnityRewardedVideoForRespawn ();
		}
		else if (AdsManager.instance.rewardBasedVideo.IsLoaded ()) {
			AdsManager.instance.ShowAdmobRewardBasedVideo (1);
		}
		else {
			infoDialoge.ShowInformation ("Rewarded video can not loaded", skipLevel);
		}
		RespawnPlayer ();
	}

	private void YesVideoForRespawn () {
		timeCheck			= true;
		RespawnPlayer ();
	}

	/// <summary>
	/// Revives the same player object, not a new one: clears the fail panels, drops a customGranede
	/// instance 5 units above the body and starts the delayed revival coroutine.
	/// </summary>
	private void RespawnPlayer () {
		Camera.main.GetComponent <Camera> ().fieldOfView	= 120;
		// The final fail screen leaves time nearly frozen, and SpawnPlayer waits in scaled time.
		Time.timeScale		= 1;
		levelFailScreen.SetActive (false);
		levelFailWait.SetActive (false);
		levelFailFinal.SetActive (false);
		var	playerPoint	= currentPlayer.transform;
		Instantiate (customGranede, playerPoint.position + new Vector3 (0, 5, 0), Quaternion.identity);
		StartCoroutine (SpawnPlayer (playerPoint));
	}

	/// <summary>
	/// Invoke calls by name and reaches only the parameterless overload, so this delays the real
	/// handler by time seconds of scaled time.
	/// </summary>
	public void LevelFailed (int time) {
		Invoke ("LevelFailed", time);
	}

	public void LevelCompleted (int time) {
		Invoke ("LevelCompleted", time);
	}

	public void LevelCompleted () {
		timeCheck			= false;
		// The rate screen appears on even counter values unless the saved rating state is 3: the
		// first win in a run sees 1 and skips it, the second sees 2 and shows it.
		if (PlayerPrefsManager.GetRateGame () != 3 && rateScreenCounter % 2 == 0) {
			gameRateScreen.SetActive (true);
		}
		rateScreenCounter++;
		// Credits the base reward; DoubleTheReward later adds it once more, so the level pays double.
		PlayerPrefsManager.SetCash (levelCash);
		currentEarnedCash.text	= "Cash earned : " + levelCash;
		levelCompletedScreen.SetActive (true);
		source.PlayOneShot (winEffect);
		// Progress goes past the level just played, and never back when an earlier level is replayed.
		PlayerPrefsManager.SetLevelsOfStory_One (Mathf.Max (PlayerPrefsManager.GetLevelsOfStory_One (), PlayerPrefsManager.GetCurrentLevelOfStoryOne () + 1));
		print ("Game State Manger" + PlayerPrefsManager.GetCurrentLevelOfStoryOne ());
		Time.timeScale		= 0.0000001f;		
	}

	public void DoubleTheReward () {
		doubleRewardBtn.SetActive (false);
		// The compound assignment also doubles the levelCash field. With levelCash 100, doubleCash
		// is 200 and 100 more is credited, for 200 in total; the label shows 200.
		int	doubleCash	= levelCash *= 2;
		// LevelCompleted already credited one half.
		PlayerPrefsManager.SetCash (doubleCash / 2);
		currentEarnedCash.text	= "Cash earned : " + doubleCash;
		infoDialoge.ShowInformation ("Doubled the reward", doubleReward);
	}
	private	void GoogleRewardDouble () {
		doubleRewardBtn.SetActive (false);
		int	doubleCash	= levelCash *= 2;
		PlayerPrefsManager.SetCash (doubleCash / 2);
		currentEarnedCash.text	= "Cash earned : " + doubleCash;
		infoDialoge.ShowInformation ("Doubled the reward", doubleReward);
	}

	/// <summary>
	/// The listed panels go to the info dialog, which closes them when dismissed; LevelCompleted
	/// then pays out and unlocks the next level at once.
	/// </summary>
	public void SkipTheLevel () {
		List <GameObject>	reqPanels	= new List <GameObject> ();
		reqPanels.Add (gameObjectiveScreen);
		reqPanels.Add (skipLevel);
		reqPanels.Add (levelFailScreen);
		reqPanels.Add (gamePauseScreen);
		infoDialoge.ShowInformation ("Level Unlocked", reqPanels);
		LevelCompleted ();
	}

	private void GoogleRewardSkipLevel () {
		gameObjectiveScreen.SetActive (false);
		levelFailScreen.SetActive (false);
		gamePauseScreen.SetActive (false);
		LevelCompleted ();
	}

	/// <summary>
	/// Unlike the other end screens, this one restores normal time and shows the time-over text
	/// inside the fail screen.
	/// </summary>
	public void TimeFailed () {
		Time.timeScale		= 1;
		timeCheck			= false;
		levelFailScreen.SetActive (true);
		timesUpText.gameObject.SetActive (true);
		timesUpText.text	= "Time Over.";
		timeText.text		= "00:00";
	}

	public void PauseGame () {
		DisplayAds ();
		gamePauseScreen.SetActive (true);
		Time.timeScale		= 0.0000001f;
	}

	public void SetParameterForNoAds (GameObject hideNot) {
		whatNotToHide		= hideNot;
	}

	/// <summary>
	/// Saves the purchase and hides the no-ads buttons. It then queues every main panel except
	/// whatNotToHide, plus noAdsPanel, to close when the confirmation is dismissed.
	/// </summary>
	public void YesNoAdsPurchased () {
		PlayerPrefsManager.SetAdsPurchased (3);
		CheckForAdButton ();
		List <GameObject>	reqPanel	= new List <GameObject> ();
		if (gameObjectiveScreen != whatNotToHide) {
			reqPanel.Add (gameObjectiveScreen);
		}
		if (levelFailScreen != whatNotToHide) {
			reqPanel.Add (levelFailScreen);
		}
		if (gamePauseScreen != whatNotToHide) {
			reqPanel.Add (gamePauseScreen);
		}
		if (levelCompletedScreen != whatNotToHide) {
			reqPanel.Add (levelCompletedScreen);
		}
		reqPanel.Add (noAdsPanel);
		infoDialoge.ShowInformation ("Congratulation! You removed ads", reqPanel);
	}

	public void InappFailed () {
		CheckForAdButton ();
		infoDialoge.ShowInformation ("Sorry! In App failed", noAdsPanel);
	}

	private	void CheckForAdButton () {
		// No-ads buttons show only when the IAP setting is 3 and the ads purchase is not 3; every
		// other combination hides them.
		if (PlayerPrefsManager.GetHaveIAP () == 3) {
			if (PlayerPrefsManager.GetAdsPurchased () == 3) {
				foreach (var item in noAdButton) {
					item.SetActive (false);
				}
			}
			else {
				foreach (var item in noAdButton) {
					item.SetActive (true);
				}
			}
		}
		else {
			foreach (var item in noAdButton) {
				item.SetActive (false);
			}
		}
	}

	/// <summary>
	/// SetCurrentLevelObjective must run first, because this uses the stored spawn point,
	/// time-limit flag and level; pressing it starts the countdown and the fight.
	/// </summary>
	public void OkButton () {
		timeCheck	= true;
		if (useTimeLimit) {
			timeBar.SetActive (true);
		}
		else {
			timeBar.SetActive (false);
		}
		pauseButton.SetActive (true);
		gameObjectiveScreen.SetActive (false);
		SpawnPlayer ();
		currentActiveLevel.CutSceneCompleted ();
		gameControlScreen.SetActive (true);
	}

	private	void SpawnPlayer () {
		int	charNumber	= PlayerPrefsManager.GetCurrentlySelectedPlayer ();
		currentPlayer	= (GameObject) Instantiate (players [charNumber], playerSpawnPoint.position, playerSpawnPoint.rotation);
		GameObject	camera	= (GameObject) Instantiate (playerCam);
		camera.GetComponent <ThirdPersonCamera> ().Target	= currentPlayer.GetComponent <CharacterMotor> ();
		actorHud.GetComponent <ActorHUD> ().Player			= currentPlayer.GetComponent <Actor> ();
		healthbar.GetComponent <HealthBar> ().Target		= currentPlayer;
		LevelManager.instence.EnableEnemyManger ();
	}

	/// <summary>
	/// Revives health and the Actor flag, lifts the body 3 units and keeps it inactive for four
	/// seconds of scaled time, then shows it and resumes the countdown.
	/// </summary>
	private	IEnumerator SpawnPlayer (Transform t) {
		currentPlayer.GetComponent <CharacterHealth> ().RespawnPlayer ();
		currentPlayer.GetComponent <Actor> ().IsAlive	= true;
		currentPlayer.transform.position				= currentPlayer.transform.position + new Vector3 (0, 3, 0);
		currentPlayer.SetActive (false);
		yield return new WaitForSeconds (4);
		currentPlayer.SetActive (true);
		timeCheck		= true;
	}

	public void SkipCutScene () {
		skipButton.SetActive (false);
		gameObjectivePanelWithoutCutScene.SetActive (true);
		objectiveTextTyperwithOutCutScene.StartTexting (objectiveText);
		Time.timeScale	= 1;
	}

	public void ResumeGame () {
		Time.timeScale		= 1;
		timeCheck			= true;
		gamePauseScreen.SetActive (false);
	}

	public void RetryButton () {
		DisplayAds ();
		loading.SetActive (true);
		Time.timeScale	= 1;
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

	public void MainMenuButton () {
		DisplayAds ();
		loading.SetActive (true);
		Time.timeScale	= 1;
		SceneManager.LoadScene (canvasSceneName);
	}

	public void LevelsButton () {
		DisplayAds ();
		loading.SetActive (true);
		Time.timeScale	= 1;
		SceneManager.LoadScene (canvasSceneName);
	}

	public void NextButton () {
		DisplayAds ();
		loading.SetActive (true);
		Time.timeScale	= 1;
		// Advances the saved current level, so after the reload LevelLoader activates the next
		// entry in its levels array.
		PlayerPrefsManager.SetCurrentLevelOfStoryOne (PlayerPrefsManager.GetCurrentLevelOfStoryOne () + 1);
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

	public void SetTrue (GameObject target) {
		target.SetActive (true);
	}

	public void SetFalse (GameObject target) {
		target.SetActive (false);
	}

	public void ToggleObject (GameObject target) {
		target.SetActive (!target.activeSelf);
	}

	/// <summary>
	/// Reads the saved sound and music settings; a stored 3 turns each audio object on, and any
	/// other value turns it off.
	/// </summary>
	public void InitializeSettings () {
		TurnSound ();
		TurnMusic ();
	}

	private void TurnMusic () {
		if (PlayerPrefsManager.GetAmbientMusic () == 3) {
			bgMusicAudioSource.gameObject.SetActive (true);
		}
		else {
			bgMusicAudioSource.gameObject.SetActive (false);
		}
	}

	private void TurnSound () {
		if (PlayerPrefsManager.GetAmbientSound () == 3) {
			buttonAudioSource.gameObject.SetActive (true);
		}
		else {
			buttonAudioSource.gameObject.SetActive (false);
		}
	}

	private void DisplayAds () {
		// Skipped entirely when PlayerPrefs ShowAds is 3. Otherwise calls cycle: 0 shows Unity Ads
		// (or AdMob if Unity is not ready), 1 shows AdMob, 2 shows Chartboost (or AdMob), then
		// back to 0.
		if (PlayerPrefs.GetInt ("ShowAds") != 3) {
			if (adsCounter == 0) {
				if (Advertisement.IsReady ()) {
					AdsManager.instance.ShowUnityAd ();
				}
				else {
					AdsManager.instance.ShowAdmobInterstitial ();
				}
				adsCounter	= 1;
			}
			else if (adsCounter == 1) {
				AdsManager.instance.ShowAdmobInterstitial ();
				adsCounter	= 2;
			}
			else if (adsCounter == 2) {
				if(ChartboostSDK.Chartboost.hasInterstitial (ChartboostSDK.CBLocation.Default)) {
					AdsManager.instance.ShowChartboostInterstitial ();
				}
				else {
					AdsManager.instance.ShowAdmobInterstitial ();
				}
				adsCounter	= 0;
			}
		}
	}

	public void RewardedVideoFailed () {
		List <GameObject>	temp	= new List <GameObject> ();
		temp.Add (skipLevel);
		temp.Add (doubleReward);
		infoDialoge.ShowInformation ("No video found!", temp);
	}

	private	void GoogleReawardPlayerNative () {
	}

	public void SkipLevelWatchVideo () {
		// Only starts a video; in this class the skip is applied when Update sees AdsManager's
		// skipLevelReward flag.
		if (Advertisement.IsReady ()) {
			AdsManager.instance.ShowUnityRewardedVideoForSkipLevel ();
		}
		else if (AdsManager.instance.rewardBasedVideo.IsLoaded ()) {
			AdsManager.instance.ShowAdmobRewardBasedVideo (2);
		}
		else {
			infoDialoge.ShowInformation ("Rewarded video can not loaded", skipLevel);
		}
	}

	public void DoubleRewardVideo () {
		if (Advertisement.IsReady ()) {
			AdsManager.instance.ShowUnityRewardedVideoForDoubleReward ();
		}
		else if (AdsManager.instance.rewardBasedVideo.IsLoaded ()) {
			AdsManager.instance.ShowAdmobRewardBasedVideo (3);
		}
		else {
			infoDialoge.ShowInformation ("Video Failed to load", doubleReward);
		}
	}

	public void TimeDown () {
		// Returns while timeCheck is false, so the clock holds during the briefing, the end
		// screens and the respawn wait.
		if (!timeCheck) {
			return;
		}
		// When seconds run out with minutes left, the clock wraps: 1 minute and -0.01 seconds
		// becomes 0 minutes and 59 seconds.
		if (seconds <= 0) {
			seconds = 59;
			if (minutes >= 1) {	                
				minutes -= 1;
			}
			else {
				minutes = 0;
				seconds = 0;
				timeText.text	= minutes.ToString ("f0") + ":" + 0 + seconds.ToString ("f0");
			}
		}
		else {
			// The display pads to two digits and floors the seconds: 2 minutes and 7.6 seconds
			// shows 02:07.
			seconds -= Time.deltaTime;
			var	min	= "";
			if(minutes < 10) {
				min = "0" + minutes.ToString ();
			}
			else {
				min = minutes.ToString ();
			}
			var	sec	= "";
			if(seconds < 10) {
				sec = "0" + Mathf.FloorToInt(seconds).ToString ();
			}
			else {
				sec	= Mathf.FloorToInt(seconds).ToString ();
			}
			timeText.text	= min + ":" + sec;
		}
		// The alarm fires once the last ten seconds of the final minute begin.
		if (minutes <= 0 && seconds <= 10 && !alarmCheck) {
			alarmCheck	= true;
			source.PlayOneShot (alarm);
		}
		// Reaching zero with no minutes left fails the level; TimeFailed clears timeCheck, so
		// later frames return early.
		if (minutes <= 0 && seconds <= 0) {
			source.PlayOneShot (loseEffect);
			TimeFailed ();
		}
	}

	/// <summary>
	/// Shows async load progress on the radial and as a whole percent, so 0.45 shows 45%.
	/// </summary>
	IEnumerator LoadTheLevel (int sceneIndex) {
		ao	= SceneManager.LoadSceneAsync (sceneIndex);
		loadingRadial.fillAmount	= 0;
		loadingText.text			= string.Empty;
		loading.SetActive (true);
		while (!ao.isDone) {
			loadingRadial.fillAmount	= ao.progress;
			loadingText.text			= ((int) (ao.progress * 100)) + "%";
			if (ao.progress == 0.9f) {
				loadingRadial.fillAmount	= 1;
				loadingText.text			= 100 + "%";
				ao.allowSceneActivation		= true;
			}
			yield return null;
		}
	}

	IEnumerator LoadTheLevel (string sceneName) {
		ao	= SceneManager.LoadSceneAsync (sceneName);
		loading.SetActive (true);
		loadingRadial.fillAmount	= 0;
		loadingText.text			= string.Empty;
		while (!ao.isDone) {
			loadingRadial.fillAmount	= ao.progress;
			loadingText.text			= ((int) (ao.progress * 100)) + "%";
			if (ao.progress == 0.9f) {
				loadingRadial.fillAmount	= 1;
				loadingText.text			= 100 + "%";
				ao.allowSceneActivation		= true;
			}
			yield return null;
		}
	}
}
