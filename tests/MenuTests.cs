/*
 * Exercises the Splash, menu and level-select scenes from a launch: the defaults stored on first
 * run, the settings and name dialogues, free-coin rewards, navigation between screens, level
 * locking and loading, and the back-button interstitial counter. Tests either call the base Launch
 * or start Scenes.Launch themselves to inspect the loading screen before the menus open. Flags in
 * the store hold 3 for set and 0 for cleared, as the sound, IAP and purchase checks show. Video
 * rewards are granted by setting an AdsManager flag and running one frame, and messages are read
 * from the info dialogue.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstLaunchStoresDefaultsAndOpensMenus()
    {
        Scenes.Launch();
        // One second in, the loading screen is up and the first-run defaults are already stored:
        // both sound settings on, the player named Soldier, both stories at level 1, the first
        // character unlocked and selected, 100 cash and IAP on.
        Engine.Run(1);
        var radial = Get<Image>("loadingRadial");
        Assert.True(Find("loadingScreen").activeSelf);
        Assert.Equal(3, PlayerPrefsManager.GetAmbientSound());
        Assert.Equal(3, PlayerPrefsManager.GetAmbientMusic());
        Assert.Equal("Soldier", PlayerPrefsManager.GetPlayerName());
        Assert.Equal(1, PlayerPrefsManager.GetLevelsOfStory_One());
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsOfStory_Two"));
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockPlayer0"));
        Assert.Equal(0, PlayerPrefsManager.GetCurrentlySelectedPlayer());
        Assert.Equal(100, PlayerPrefsManager.GetCash());
        Assert.Equal(3, PlayerPrefsManager.GetHaveIAP());
        Assert.True(Find("noAdsButton").activeSelf);
        // After 3.3 seconds in all, the Menus scene is active and the loading radial is full.
        Engine.Run(2.3f);
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
        Assert.Equal(1, radial.fillAmount);
    }

    [Fact]
    public void SecondLaunchKeepsTheStoreAndDeleteAllWipesIt()
    {
        // After setting the cash to 50 and launching again, the store holds 150, so the second
        // launch did not reset it to the default 100. With deleteAll set, the next launch wipes
        // the store and the default 100 is written again.
        Launch();
        PlayerPrefsManager.SetCash(50);
        Launch();
        Assert.Equal(150, PlayerPrefsManager.GetCash());
        Scenes.deleteAll = true;
        Launch();
        Assert.Equal(100, PlayerPrefsManager.GetCash());
    }

    [Fact]
    public void BuildWithoutIapHidesTheNoAdsButton()
    {
        // With the IAP choice set to WithoutIAP, the first frame stores 0 and hides the no-ads
        // button.
        Scenes.iap = Splash.IAP.WithoutIAP;
        Scenes.Launch();
        Engine.Frame();
        Assert.Equal(0, PlayerPrefsManager.GetHaveIAP());
        Assert.False(Find("noAdsButton").activeSelf);
    }

    [Fact]
    public void GdprChoiceIsStoredAndLoadsOn()
    {
        Scenes.Launch();
        Engine.Frame();
        // Choosing less relevant ads stores a GDPR value of 1 and marks the choice set with 3; the
        // Splash scene still goes on to the menus.
        Get<Splash>("Splash").SeeLessReleventAds();
        Assert.Equal(1, PlayerPrefs.GetInt("GDPRValue"));
        Assert.Equal(3, PlayerPrefs.GetInt("IsGDPRSet"));
        Engine.Run(3.3f);
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MainMenuShowsCashButtonsAndStoredSettings()
    {
        Scenes.Launch();
        Engine.Frame();
        // Music is switched off in the store before the menus open, so the main menu reads the
        // setting back: the music toggle is off and its audio source inactive, while sound stays
        // on.
        PlayerPrefsManager.SetAmbientMusic(0);
        Engine.Run(3.3f);
        Assert.Equal("100", Text("cashText"));
        Assert.True(Find("noAdButton").activeSelf);
        Assert.True(Find("exitButton").activeSelf);
        Assert.True(Get<Toggle>("AmbientSound").isOn);
        Assert.False(Get<Toggle>("AmbientMusic").isOn);
        Assert.False(Find("bgMusicAudioSource").activeSelf);
    }

    [Fact]
    public void NameDialogueTypesPromptAndStoresOnlyAName()
    {
        Launch();
        var menu = Get<MainMenu>("MainMenu");
        // The dialogue opens with Soldier as the placeholder. The input field and OK button appear
        // only after about two seconds, and the prompt is fully typed by 5.6 seconds.
        menu.InitializeName();
        Assert.True(Find("nameDialouge").activeSelf);
        Assert.Equal("Soldier", Text("placeholderText"));
        Assert.False(Find("nameInput").activeSelf);
        Engine.Run(2.1f);
        Assert.True(Find("nameInput").activeSelf);
        Assert.True(Find("okButton").activeSelf);
        Engine.Run(3.5f);
        Assert.Equal("Enter your name......!", Text("nameText"));

        var names = Get<NameManager>("nameDialouge");
        int vibrations = Handheld.vibrations;
        // Submitting an empty name only vibrates once and keeps the dialogue open. Ace is stored,
        // the name-set flag becomes 3 and the dialogue closes, and after that InitializeName no
        // longer opens it.
        names.SetName();
        Assert.Equal(vibrations + 1, Handheld.vibrations);
        Assert.True(Find("nameDialouge").activeSelf);
        Get<InputField>("nameInput").text = "Ace";
        names.SetName();
        Assert.Equal("Ace", PlayerPrefsManager.GetPlayerName());
        Assert.Equal(3, PlayerPrefsManager.GetIsPlayerNameSet());
        Assert.False(Find("nameDialouge").activeSelf);
        menu.InitializeName();
        Assert.False(Find("nameDialouge").activeSelf);
    }

    [Fact]
    public void FreeCoinsComeOnlyFromTheVideoReward()
    {
        Launch();
        // With no reward flag, only the no-video message shows and cash stays at 100. Setting
        // mainMenuReward and running a frame pays 100, clears the flag and updates the cash label;
        // level select pays the same way through levelSelectionReward.
        Get<MainMenu>("MainMenu").GetFreeCoins();
        Assert.Equal("No video found!", Info);
        Assert.Equal(100, PlayerPrefsManager.GetCash());
        AdsManager.instance.mainMenuReward = true;
        Engine.Frame();
        Assert.False(AdsManager.instance.mainMenuReward);
        Assert.Equal(200, PlayerPrefsManager.GetCash());
        Assert.Equal("You received coins", Info);
        Assert.Equal("200", Text("cashText"));

        Find("levelSelectionScreen").SetActive(true);
        Get<LevelSelect>("levelSelectionScreen").GetFreeCoins();
        Assert.Equal("No video found!", Info);
        Assert.Equal(200, PlayerPrefsManager.GetCash());
        AdsManager.instance.levelSelectionReward = true;
        Engine.Frame();
        Assert.Equal(300, PlayerPrefsManager.GetCash());
        Assert.Equal("300", Text("cashText"));
    }

    [Fact]
    public void SettingsStoreTogglesQualityAndResolution()
    {
        Launch();
        var settings = Get<Settings>("settings");
        // Each setter reads its toggle and writes 3 or 0 to the store. Switching sound or music
        // off also deactivates the matching audio source.
        settings.AmbientSound.isOn = false;
        settings.Set_AmbientSound();
        Assert.Equal(0, PlayerPrefsManager.GetAmbientSound());
        Assert.False(Find("buttonAudioSource").activeSelf);
        settings.AmbientMusic.isOn = false;
        settings.Set_AmbientMusic();
        Assert.Equal(0, PlayerPrefsManager.GetAmbientMusic());
        Assert.False(Find("bgMusicAudioSource").activeSelf);
        settings.amplifyColor.isOn = true;
        settings.Set_AmplifyColor();
        Assert.Equal(3, PlayerPrefs.GetInt("AmbientColor"));
        // The quality level goes both to the store and to QualitySettings. A stored resolution of
        // 720 makes Initialization turn on only the medium toggle.
        settings.SetQualityLevel(2);
        Assert.Equal(2, PlayerPrefs.GetInt("Quality"));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        settings.SetResolution(720);
        settings.Initialization();
        Assert.True(settings.medResToggle.isOn);
        Assert.False(settings.lowResToggle.isOn || settings.highResToggle.isOn);
    }

    [Fact]
    public void CharacterSelectionHidesTheCallerAndGoesBackToIt()
    {
        Launch();
        // Back returns to whichever screen opened character selection: the main menu in the first
        // case and level select in the second.
        Get<MainMenu>("MainMenu").CharacterSelection();
        Assert.False(Find("mainMenuScreen").activeSelf);
        Assert.True(Find("charSelection").activeSelf);
        Get<CharacterSelection>("charSelection").BackButton();
        Assert.True(Find("mainMenuScreen").activeSelf);
        Assert.False(Find("charSelection").activeSelf);

        Find("levelSelectionScreen").SetActive(true);
        Engine.Frame();
        Get<LevelSelect>("levelSelectionScreen").CharacterSelection();
        Assert.False(Find("levelSelectionScreen").activeSelf);
        Get<CharacterSelection>("charSelection").BackButton();
        Assert.True(Find("levelSelectionScreen").activeSelf);
    }

    [Fact]
    public void BuyEndsInTheFailureMessageAndThePanelClosesOnDismiss()
    {
        Launch();
        Find("noAdsPanel").SetActive(true);
        // Dismiss closes the info dialogue and the no-ads panel with it.
        Get<MainMenu>("MainMenu").InappFailedButton();
        Assert.Equal("Sorry! In App failed", Info);
        Dismiss();
        Assert.Null(Info);
        Assert.False(Find("noAdsPanel").activeSelf);
    }

    [Fact]
    public void UnlockAllLevelsMakesEveryButtonPlayable()
    {
        Launch();
        Find("levelSelectionScreen").SetActive(true);
        // Unlocking all levels stores 3, which makes level 3 playable even though progress is
        // still 1.
        Get<LevelSelect>("levelSelectionScreen").YesUnlockAllLevel();
        Assert.Equal(3, PlayerPrefsManager.GetUnlockAllLevels());
        Assert.True(Get<Button>("levelButton3").interactable);
    }

    [Fact]
    public void LinksOpenTheStoreAndEscapeQuits()
    {
        Launch();
        // RateUs opens the Play Store page for the application identifier, and Escape requests a
        // quit on the next frame.
        Get<MainMenu>("MainMenu").RateUs();
        Assert.Equal("http://play.google.com/store/apps/details?id=" + Application.identifier, Application.lastOpenedURL);
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void LevelSelectLocksLevelsAboveProgressAndLoadsTheChosenOne()
    {
        Launch();
        Find("levelSelectionScreen").SetActive(true);
        // With progress at 1, only level 1 is playable and unlocked; level 2 is disabled and shows
        // its lock. Button labels carry the level number.
        Assert.Equal("3", Text("levelButton3Label"));
        Assert.True(Get<Button>("levelButton1").interactable);
        Assert.False(Find("levelButton1Lock").activeSelf);
        Assert.False(Get<Button>("levelButton2").interactable);
        Assert.True(Find("levelButton2Lock").activeSelf);
        var select = Get<LevelSelect>("levelSelectionScreen");
        select.SetEpisode(2);
        Assert.Equal(2, PlayerPrefs.GetInt("Story"));
        // With progress at 3, LoadLevel(1) still stores 1 as the current level. One frame fills
        // the radial and shows 100%, and the next switches to StoryOne_Levels with level 1 active
        // and level 3 not.
        PlayerPrefsManager.SetLevelsOfStory_One(3);
        select.LoadLevel(1);
        Assert.Equal(1, PlayerPrefsManager.GetCurrentLevelOfStoryOne());
        Engine.Frame();
        Assert.Equal("100%", Text("loadingText"));
        Assert.Equal(1, Get<Image>("loadingRadial").fillAmount);
        Engine.Frame();
        Assert.Equal("StoryOne_Levels", SceneManager.GetActiveScene().name);
        Assert.True(Find("level1").activeSelf);
        Assert.False(Find("level3").activeSelf);
    }

    [Fact]
    public void UnlockedCountAboveTheButtonsUnlocksEveryOne()
    {
        Launch();
        // Progress above the highest level checked here still unlocks that level's button and
        // hides its lock.
        PlayerPrefsManager.SetLevelsOfStory_One(10);
        Find("levelSelectionScreen").SetActive(true);
        Assert.True(Get<Button>("levelButton3").interactable);
        Assert.False(Find("levelButton3Lock").activeSelf);
    }

    [Fact]
    public void BackButtonInterstitialsRotateAfterTheFirstPressUntilAdsAreBought()
    {
        Launch();
        var select = Get<LevelSelect>("levelSelectionScreen");
        // The first press only stores backBtnAdCounter as 3 and leaves the counter at 0. Later
        // presses count 1 and 2, then wrap to 0. One more press makes it 1, and once ads are
        // bought a further press leaves it at 1.
        select.AdsOnBackButton();
        Assert.Equal(3, PlayerPrefs.GetInt("backBtnAdCounter"));
        Assert.Equal(0, LevelSelect.adsCounter);
        select.AdsOnBackButton();
        select.AdsOnBackButton();
        Assert.Equal(2, LevelSelect.adsCounter);
        select.AdsOnBackButton();
        Assert.Equal(0, LevelSelect.adsCounter);
        select.AdsOnBackButton();
        PlayerPrefsManager.SetAdsPurchased(3);
        select.AdsOnBackButton();
        Assert.Equal(1, LevelSelect.adsCounter);
    }

    [Fact]
    public void EpisodePanelSwitchesAndMovesEpisodeOne()
    {
        Launch();
        var episodes = Get<LevelOnOff>("episodes");
        // Episode one starts at x -400. Clicked shows the episode one levels and hides episodes 2
        // and 3, and after one frame episode one sits at episode1Temp's x; a second click reverses
        // the panels.
        Assert.Equal(-400, episodes.Episodes[0].anchoredPosition.x);
        episodes.Clicked();
        Assert.True(Find("episodeOneLevels").activeSelf);
        Assert.False(Find("episode2").activeSelf || Find("episode3").activeSelf);
        Engine.Frame();
        Assert.Equal(episodes.episode1Temp.anchoredPosition.x, episodes.Episodes[0].anchoredPosition.x);
        episodes.Clicked();
        Assert.False(Find("episodeOneLevels").activeSelf);
        Assert.True(Find("episode2").activeSelf && Find("episode3").activeSelf);
    }
}
