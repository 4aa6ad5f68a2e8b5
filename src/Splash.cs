using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// First scene: sets first-run defaults, records whether the build sells IAP, then loads the next
/// build index after a delay.
/// </summary>
public class Splash : MonoBehaviour {
	public enum IAP {
		WithoutIAP = 0, HaveIAP = 1
	}

    public IAP iap;

	/// <summary>
	/// When set, all prefs are wiped on every launch, so the first-run defaults below are applied
	/// again.
	/// </summary>
	public bool deleteAll; //Deleting all the data

    #region Varibales for setting the parameters

    public int startDelay = 3; // start the game after few seecnds passed
	public int startingScore = 100; //100 pirates youCan buy the pirate of your choice
	public int UnlockLevelOne = 1; //Unlock which level after opening up??
	public int UnlockLevelTwo = 1;
    #endregion

    public GameObject gdprPanel;

	public GameObject adsManager; //For initialize the Ads Manager for the proper purchasing of IAP

    #region 
    public InfoDialoge infoDialoge;

    public GameObject noAdsPanel;

    public GameObject noAdsButton;
    #endregion

    #region Variables for loading screen

    [Header("Loading"), Space(2)]
    AsyncOperation ao;

    public GameObject loadingScreen;

    public Image loadingRadial;

    public Text loadingText;
    #endregion

    void Awake () {
		//Sets the screen so we are able to use it!
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		//If the number is zero then set the variables to default values, A Special check to Save if player opens the app first time!
		if (deleteAll) {
			PlayerPrefsManager.DeleteAllData ();
		}

		// A FirstRun value of 0 means defaults were never written; storing 3 makes this block run
		// once.
		if (PlayerPrefsManager.GetFirstRun () == 0) {
			//After setting are done Later we will set it 3 for the game to not do all this when the game will load again.
			PlayerPrefsManager.SetFirstRun (3);

			//Setting up the sound and music values... 3 means on and 0 means off
			//Here we are setting it first time when the game
			PlayerPrefsManager.SetAmbientSound (3); //we will turn on the sound bool
			PlayerPrefsManager.SetAmbientMusic (3); //setting the music bool to be on

			//Setting the First Player Name, will be overwritten in Main menu name panel 
			PlayerPrefsManager.SetPlayerName ("Soldier");
		
			//When Stage Number 2 opened 
			PlayerPrefsManager.SetLevelsOfStory_One (UnlockLevelOne);
			PlayerPrefsManager.SetLevelsOfStory_Two (UnlockLevelTwo);

			//Setting the Player Of primary ID.
			PlayerPrefsManager.SetUnlockPlayer (0, 3);
			PlayerPrefsManager.SetCurrentlySelectedPlayer (0);

			PlayerPrefsManager.SetCash (startingScore); //when game run very first time, Healthy amount of money will be in your wallet
		}

		//ck if player has bought ads free pack.
		if (iap == IAP.HaveIAP) {

            PlayerPrefsManager.SetHaveIAP(3);
            noAdsButton.SetActive(true);
        } else {
			PlayerPrefsManager.SetHaveIAP (0);
            noAdsButton.SetActive(false);
        }


        // GDPRDone is always called here, so the loading starts without waiting for the GDPR
        // panel.
        GDPRDone();
    }

    public void SeeReleventAds ()
	{
        // GDPR value 0 is relevant ads, 1 is less relevant; IsGDPRSet 3 marks the choice as made.
        PlayerPrefsManager.SetGDPRValue(0);
        PlayerPrefsManager.SetIsGDPRSet(3);
        GDPRDone();
    }

	public void SeeLessReleventAds ()
	{
        PlayerPrefsManager.SetGDPRValue (1);
		PlayerPrefsManager.SetIsGDPRSet (3);
		GDPRDone ();
	}

    /// <summary>
    /// In App YesNoAdsPurchased
    /// </summary>
    public void YesNoAdsPurchased()
    {
        // Buying ad removal also selects less relevant ads; GDPRDone runs both there and here, and
        // each call restarts the one loading coroutine.
        SeeLessReleventAds();

        PlayerPrefsManager.SetAdsPurchased(3);

        GDPRDone();

        infoDialoge.ShowInformation("Congratulation! You removed ads", noAdsPanel);
    }

    /// <summary>
    /// In App InappFailed
    /// </summary>
    public void InappFailedButton()
    {
        infoDialoge.ShowInformation("Sorry! In App failed", noAdsPanel);
    }

    public void GDPRDone ()
	{
		gdprPanel.SetActive (false);

		loadingScreen.SetActive (true);

		StopAllCoroutines ();
		StartCoroutine (LoadNextSceneAfterDelay ());
	}

    IEnumerator LoadNextSceneAfterDelay()
    {
        loadingRadial.fillAmount = 0;
        loadingText.text = string.Empty;

        loadingScreen.SetActive(true);
        
        yield return new WaitForSeconds(startDelay);
        
        // Loads the scene after this one in build order, so the splash must not be the last scene
        // in the build.
        StartCoroutine(LoadTheLevel(SceneManager.GetActiveScene().buildIndex + 1));
    }

    #region Loading methods

    /// <summary>
    /// This method will load the level 
    /// For this method it is required that you will pass the game level in int
    /// </summary>
    /// <param name="sceneIndex"></param>
    IEnumerator LoadTheLevel(int sceneIndex)
    {
        ao = SceneManager.LoadSceneAsync(sceneIndex);

        while (!ao.isDone)
        {
            loadingRadial.fillAmount = ao.progress;
            loadingText.text = ((int)(ao.progress * 100)) + " %";

            // LoadSceneAsync stops progress at 0.9 until activation, so 0.9 is shown as 100%.
            if (ao.progress == 0.9f)
            {
                loadingRadial.fillAmount = 1;
                loadingText.text = 100 + " %";
                ao.allowSceneActivation = true;
            }

            yield return null;
        }
    }

    #endregion
}
