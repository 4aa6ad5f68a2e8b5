/*
 * Drives the level selection screen. Each time it is enabled it refreshes the cash bar, redraws
 * which level buttons are locked from the saved unlock count, and hides the AdMob banner. A level
 * button saves the chosen level and loads the story scene asynchronously behind a radial progress
 * display. Free coins come from a Unity rewarded video when one is ready, otherwise from AdMob,
 * whose reward arrives as a flag on AdsManager that Update polls and clears. Purchase results save
 * their flag and redraw, and the back button rotates through interstitial networks using a static
 * counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class LevelSelect : MonoBehaviour
{
    GameObject levelSelectionScreen;

    public CharacterSelection charSelection;

    /// <summary>
    /// Starts false, so the first OnDisable skips ListingMenus; after that every disable calls it,
    /// except the one right after CharacterSelection clears the flag.
    /// </summary>
    bool shouldResetOnDisable;

    /// <summary>
    /// Level buttons in order; index i shows the label i + 1, child 0 holds its Text and child 1
    /// its lock overlay.
    /// </summary>
    public GameObject[] storyLevel_One;

    public TopBarScript topBar;

    public AudioSource buttonAudioSource;

    [Header("Scenes Names"), Space(1)]
    public string storySceneName_One = "StoryOne_Levels";
    public string storySceneName_Two = "StoryTwo_Levels";

    #region Variables for loading screen

    [Header("Loading"), Space(2)]

    AsyncOperation ao;

    public GameObject Loading;

    public Image loadingRadial;

    public Text loadingText;

    #endregion

    #region Variables for in app menu

    [Header("In App Menu"), Space(2)]
    public InfoDialoge infoDialoge;

    public GameObject noAdsPanel;

    public GameObject unockAllPanel;

    #endregion

    void OnEnable()
    {
        topBar.Initialization();

        CheckForAdButton();

        CheckLocks();

        AdsManager.instance.HideAdmobBanner();
    }

    void Start()
    {
        // Cached here because CharacterSelection passes this object on and hides it, so that call
        // relies on Start having run.
        levelSelectionScreen = gameObject;
    }

    void OnDisable()
    {
        if (shouldResetOnDisable)
            ListingMenus();

        shouldResetOnDisable = true;
    }

    void ListingMenus()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // AdMob rewards reach this screen only through this flag; clearing it before granting
        // makes each reward pay out once.
        if (AdsManager.instance != null)
        {
            if (AdsManager.instance.levelSelectionReward)
            {
                AdsManager.instance.levelSelectionReward = false;
                GoogleRewardPlayer();
            }
        }
    }

    public void SetEpisode(int value)
    {
        PlayerPrefsManager.SetStory(value);
    }

    public void CheckLocks()
    {
        // Saved number of unlocked levels, clamped to the button count below; for example 3 with
        // 10 buttons unlocks buttons 0 to 2 (labels 1 to 3) and locks 3 to 9.
        int _levelsOfStoryOne = PlayerPrefsManager.GetLevelsOfStory_One();

        print(PlayerPrefsManager.GetCurrentLevelOfStoryOne());

        print("Level Selection" + _levelsOfStoryOne);

        if (_levelsOfStoryOne > storyLevel_One.Length)
            _levelsOfStoryOne = storyLevel_One.Length;

        for (int i = 0; i < storyLevel_One.Length; i++)
        {
            storyLevel_One[i].transform.GetChild(0).GetComponent<Text>().text = string.Empty;
            storyLevel_One[i].transform.GetChild(0).GetComponent<Text>().text = (i + 1).ToString();

            // Unlocked when i is below the count: the lock overlay hides and the button becomes
            // clickable; otherwise the overlay shows and clicks are blocked.
            if (_levelsOfStoryOne > i)
            {
                storyLevel_One[i].transform.GetChild(1).gameObject.SetActive(false);
                storyLevel_One[i].GetComponent<Button>().interactable = true;
            }
            else
            {
                storyLevel_One[i].transform.GetChild(1).gameObject.SetActive(true);
                storyLevel_One[i].GetComponent<Button>().interactable = false;
            }
        }
    }

    /// <summary>
    /// Get the free coins with video
    /// </summary>
    public void GetFreeCoins()
    {
        buttonAudioSource.Play(); //Play Sound

        // Unity Ads is tried first and AdMob is the fallback; if neither has a video loaded the
        // player is told none was found.
        if (Advertisement.IsReady())
            AdsManager.instance.ShowUnityRewardedVideoForLevelSelection();
        else
        {
            if (AdsManager.instance.rewardBasedVideo.IsLoaded())
                AdsManager.instance.ShowAdmobRewardBasedVideo(6);
            else
                NoLevelSelectReward();
        }
    }

    /// <summary>
    /// Open Character Selection Menu
    /// </summary>
    public void CharacterSelection()
    {
        // Cleared so that hiding this screen to open character selection does not run
        // ListingMenus; TakeMyReference is given this screen so the character menu can return to
        // it.
        shouldResetOnDisable = false;
        charSelection.TakeMyReference(levelSelectionScreen);

        levelSelectionScreen.SetActive(false);

        charSelection.gameObject.SetActive(true);
    }

    /// <summary>
    /// Yes Reward Of Main Menu section
    /// </summary>
    public void YesLevelSelectReward()
    {
        // The top bar is refreshed after SetCash so the displayed cash matches the stored value.
        PlayerPrefsManager.SetCash(100);

        infoDialoge.ShowInformation("You received coins");

        topBar.Initialization();
    }

    void GoogleRewardPlayer()
    {
        PlayerPrefsManager.SetCash(100);

        infoDialoge.ShowInformation("You received coins");

        topBar.Initialization();
    }

    /// <summary>
    /// No Reward Of Main Menu section
    /// </summary>
    public void NoLevelSelectReward()
    {
        infoDialoge.ShowInformation("No video found!");
    }

    #region InAppFunctions

    /// <summary>
    /// Yes In App Purchase for removing ads
    /// </summary>
    public void YesNoAdsPurchased()
    {
        PlayerPrefsManager.SetAdsPurchased(3);
        CheckForAdButton();
        infoDialoge.ShowInformation("Congratulation! You removed ads", noAdsPanel);
    }

    /// <summary>
    /// In App Failed
    /// </summary>
    public void InappFailedButton()
    {
        CheckForAdButton();
        infoDialoge.ShowInformation("Sorry! In App failed", noAdsPanel);
    }

    /// <summary>
    /// Yes In App Purchase for unlocking all levels.
    /// </summary>
    public void YesUnlockAllLevel()
    {
        // After the purchase flag is stored, the unlock count is raised to the number of buttons,
        // so CheckLocks then draws every level unlocked.
        PlayerPrefsManager.SetUnlockAllLevels(3);

        UnLockAllLevels();

        CheckForAdButton();

        infoDialoge.ShowInformation("Congratulation! You removed ads", unockAllPanel);
    }

    /// <summary>
    /// In App Failed For Unlocking Panal
    /// </summary>
    public void InappFailedButtonUnlockPanal()
    {
        CheckForAdButton();
        infoDialoge.ShowInformation("Sorry! In App failed", unockAllPanel);
    }

    void CheckForAdButton()
    {
        if (PlayerPrefsManager.GetHaveIAP() == 3)
        {
            if (PlayerPrefsManager.GetAdsPurchased() == 3)
            {
            }

            if (PlayerPrefsManager.GetUnlockAllLevels() == 3)
            {
            }
        }
    }

    public void UnLockAllLevels()
    {
        // Setting the count to storyLevel_One.Length unlocks every button, since each index is
        // below it.
        PlayerPrefsManager.SetLevelsOfStory_One(storyLevel_One.Length);

        CheckLocks();
    }

    #endregion

    /// <summary>
    /// Load Level
    /// </summary>
    /// <param name="id"></param>
    public void LoadLevel(int id)
    {
        buttonAudioSource.Play(); //Play Sound

        // Only the level number is stored; the scene loaded is always storySceneName_One, whatever
        // the id.
        PlayerPrefsManager.SetCurrentLevelOfStoryOne(id);

        StartCoroutine(LoadTheLevel(storySceneName_One));
    }

    #region Loading methods

    /// <summary>
    /// This method will load the level 
    /// For this method it is required that you will pass the game level
    /// </summary>
    /// <param name="sceneIndex"></param>
    IEnumerator LoadTheLevel(int sceneIndex)
    {
        // Shares the ao field with the string overload; each new call replaces the operation being
        // tracked.
        ao = SceneManager.LoadSceneAsync(sceneIndex);

        loadingRadial.fillAmount = 0;
        loadingText.text = string.Empty;

        Loading.SetActive(true);

        while (!ao.isDone)
        {
            // Progress is shown as a fraction and a truncated percent, so 0.45 gives a fill of
            // 0.45 and "45%".
            loadingRadial.fillAmount = ao.progress;
            loadingText.text = ((int)(ao.progress * 100)) + "%";

            // Unity reports loading progress up to 0.9 before activation; at exactly 0.9 the
            // display jumps to a full bar and "100%".
            if (ao.progress == 0.9f)
            {
                loadingRadial.fillAmount = 1;
                loadingText.text = 100 + "%";
                ao.allowSceneActivation = true;
            }

            yield return null;
        }
    }

    /// <summary>
    /// This method will load the level 
    /// For this method it is required that you will pass the scene name
    /// </summary>
    /// <param name="sceneName"></param>
    IEnumerator LoadTheLevel(string sceneName)
    {
        ao = SceneManager.LoadSceneAsync(sceneName);

        // Unlike the int overload, the loading panel is shown before the bar and text are reset.
        Loading.SetActive(true);

        loadingRadial.fillAmount = 0;
        loadingText.text = string.Empty;

        while (!ao.isDone)
        {
            loadingRadial.fillAmount = ao.progress;
            loadingText.text = ((int)(ao.progress * 100)) + "%";

            if (ao.progress == 0.9f)
            {
                loadingRadial.fillAmount = 1;
                loadingText.text = 100 + "%";
                ao.allowSceneActivation = true;
            }

            yield return null;
        }
    }

    #endregion

    #region In App Min Menu Function

    /// <summary>
    /// Ads on Back Button 
    /// </summary>
    public static int adsCounter = 0;

    /// <summary>
    /// The very first call only stores 3 under "backBtnAdCounter" and shows nothing. Later calls,
    /// unless "ShowAds" is 3, cycle the static adsCounter 0, 1, 2, 0: a Unity ad if ready or else
    /// AdMob, then AdMob, then Chartboost if one is cached or else AdMob. Because the counter is
    /// static, its position is shared by all instances and carries across scene loads within a run.
    /// </summary>
    public void AdsOnBackButton()
    {
        if (PlayerPrefs.GetInt("backBtnAdCounter") == 0)
        {
            PlayerPrefs.SetInt("backBtnAdCounter", 3);
        }
        else if (PlayerPrefs.GetInt("ShowAds") != 3)
        {
            if (adsCounter == 0)
            {
                if (Advertisement.IsReady())
                    AdsManager.instance.ShowUnityAd();
                else
                    AdsManager.instance.ShowAdmobInterstitial();
                adsCounter = 1;
            }
            else if (adsCounter == 1)
            {
                AdsManager.instance.ShowAdmobInterstitial();
                adsCounter = 2;
            }
            else if (adsCounter == 2)
            {
                // When Chartboost has nothing cached, AdMob fills in and a Chartboost interstitial
                // is requested for a later turn.
                if (Chartboost.hasInterstitial(CBLocation.Default))
                {
                    AdsManager.instance.ShowChartboostInterstitial();
                }
                else
                {
                    AdsManager.instance.ShowAdmobInterstitial();

                    //Just to cache more ads for later use.
                    Chartboost.cacheInterstitial(CBLocation.Default);
                }

                adsCounter = 0;
            }
        }
    }

    #endregion
}
