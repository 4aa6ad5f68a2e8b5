/*
 * Runs the main menu. Enabling it refreshes the cash bar, the no-ads button and the settings
 * toggles. Update quits on Escape through ControlFreak2 input and polls AdsManager for an AdMob
 * coin reward. Free coins, purchase results and the character menu follow the same pattern as the
 * level selection screen, with AdMob passed 5 instead of 6. The remaining buttons play a click and
 * then open store or social pages, toggle panels, or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using ChartboostSDK;
using ControlFreak2;

public class MainMenu : MonoBehaviour
{
    public AudioSource buttonAudioSource;

    public GameObject mainMenuScreen;

    public TopBarScript topBar;

    public CharacterSelection charSelection;

    public Settings settings;

    public GameObject nameDialouge;

    #region InApp variables

    public GameObject noAdsPanel;

    public GameObject noAdButton;

    public GameObject exitButton;

    [Header("In App"), Space(2)]
    bool playerReward;

    public InfoDialoge infoDialoge;
    #endregion

    void Awake()
    {
        AdsManager.instance.HideAdmobBanner();
    }

    void OnEnable()
    {
        topBar.Initialization();

        CheckForAdButton();
        CheckForExitButton();

        settings.Initialization();
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Check for deactivation of IAp buttons if IAP has been purchased
    /// </summary>
    void CheckForAdButton()
    {
        // The no-ads button shows only when the build offers purchases (HaveIAP stored as 3) and
        // ads are not yet bought; HaveIAP 3 with AdsPurchased 3, or any other HaveIAP value, hides
        // it.
        if (PlayerPrefsManager.GetHaveIAP() == 3)
        {
            if (PlayerPrefsManager.GetAdsPurchased() == 3)
            {
                noAdButton.SetActive(false);
            }
            else
                noAdButton.SetActive(true);
        }
        else
        {
            noAdButton.SetActive(false);
        }
    }

    /// <summary>
    /// Check for disablingePanal.
    /// </summary>
    void CheckForExitButton()
    {
        exitButton.SetActive(true);
    }

    /// <summary>
    /// Initialize the Name Dialogue box. 
    /// </summary>
    public void InitializeName()
    {
        // The dialog opens on every call until the name-set flag is stored as 3.
        if (PlayerPrefsManager.GetIsPlayerNameSet() != 3)
        {
            nameDialouge.SetActive(true);
        }
    }

    void Update()
    {
        // Escape, which Unity also reports for the Android back key, quits the app directly.
        if (CF2Input.GetKeyDown(KeyCode.Escape))
        {
            Exit();
        }

        if (AdsManager.instance != null)
        {
            // Cleared before granting so each AdMob reward pays out once.
            if (AdsManager.instance.mainMenuReward)
            {
                AdsManager.instance.mainMenuReward = false;
                GoogleRewardPlayer();
            }
        }
    }

    public void ShowAchievements()
    {
    }


    #region this region contain functions related to character selection

    public void CharacterSelection()
    {
        // Passing this screen lets character selection reactivate it on return.
        charSelection.TakeMyReference(mainMenuScreen);

        mainMenuScreen.SetActive(false);

        charSelection.gameObject.SetActive(true);
    }

    #endregion

    /// <summary>
    /// Show Leaderboard
    /// </summary>
    public void ShowLeaderboard()
    {
    }

    public void GetFreeCoins()
    {
        buttonAudioSource.Play(); //Play Sound

        if (Advertisement.IsReady())
            AdsManager.instance.ShowUnityRewardedVideoForMainMenu();
        else
        {
            // AdMob is only tried when Unity Ads has no video ready.
            if (AdsManager.instance.rewardBasedVideo.IsLoaded())
                AdsManager.instance.ShowAdmobRewardBasedVideo(5);
            else
                NoMainMenuReward();
        }
    }

    /// <summary>
    /// Yes Reward Of Main Menu section
    /// </summary>
    public void YesMainMenuReward()
    {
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
    public void NoMainMenuReward()
    {
        infoDialoge.ShowInformation("No video found!");
    }

    //In App Functions

    public void YesNoAdsPurchased()
    {
        PlayerPrefsManager.SetAdsPurchased(3);
        CheckForAdButton();
        infoDialoge.ShowInformation("Congratulation! You removed ads", noAdsPanel);
    }

    public void YesUnlockAllPurchased()
    {
    }

    public void InappFailedButton()
    {
        // Rechecks the stored flags so the no-ads button's visibility is correct before the
        // failure message shows.
        CheckForAdButton();
        infoDialoge.ShowInformation("Sorry! In App failed", noAdsPanel);
    }

    /// <summary>
    /// Exit Game.
    /// </summary>
    public void Exit()
    {
        buttonAudioSource.Play();

        // Application.Quit has no effect when running in the editor.
        Application.Quit();
    }

    #region Social Media functions

    public void RateUs()
    {
        buttonAudioSource.Play();

        // Opens this app's own store page by appending Application.identifier.
        Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void Promotion(string s)
    {
        buttonAudioSource.Play();

        // s is appended as a store package id, so the calling button chooses which app page opens.
        Application.OpenURL("http://play.google.com/store/apps/details?id=" + s);
    }

    public void MoreGames()
    {
        buttonAudioSource.Play();

        Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
    }

    public void FaceBook()
    {
        buttonAudioSource.Play();

        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }

    #endregion

    /// <summary>
    /// This method will on off the object passed to it.
    /// </summary>
    /// <param name="target"></param>
    public void ToggleObject(GameObject target)
    {
        buttonAudioSource.Play();

        // Flips the target using its own active flag, ignoring whether its parents are active.
        target.SetActive(!target.activeSelf);
    }

    /// <summary>
    /// Open Privacy policy.
    /// </summary>
    /// <param name="val"></param>
    public void OpenURL(string val)
    {
        buttonAudioSource.Play();

        Application.OpenURL(val);
    }
}
