/*
 * Drives whole levels through GameStateManager and checks what results from it: which level and
 * screens are active, the timer text, the last sound played, stored cash and progress, and the ads
 * and reward flows. Each test starts from the base constructor's wiped store, so cash starts at
 * 100 and story progress at 1 before Play opens a level. Time is advanced with Engine.Run and
 * Engine.Frame, so each delay is checked by running just short of it and just past it. Video
 * rewards are granted by setting an AdsManager flag and running one frame.
 */
using CoverShooter;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameplayTests : GameTest
{
    /// <summary>
    /// The player is reached through the health bar's Target, so these checks follow whichever
    /// object the health bar tracks.
    /// </summary>
    static GameObject Player => Get<HealthBar>("healthbar").Target;

    /// <summary>
    /// Sound checks read lastPlayed on the AudioSource of the GameStateManager object, so only the
    /// most recent clip can be asserted.
    /// </summary>
    static AudioSource Sound => Get<AudioSource>("GameStateManager");

    [Fact]
    public void LevelWithoutCutSceneOpensAtProgressAndTypesTheObjective()
    {
        Play();
        Assert.True(Find("level1").activeSelf);
        Assert.False(Find("level1SpawnPoint").activeSelf);
        Assert.True(Find("gameObjectiveScreen").activeSelf);
        Assert.False(Find("skipButton").activeSelf);
        // Level 1 has no cut scene, so the objective screen opens at once and the objective is
        // fully typed within seven seconds.
        Engine.Run(7);
        Assert.Equal("Clear the village of enemies.", Text("objectiveTextTyperwithOutCutScene"));
    }

    [Fact]
    public void CutSceneSkipButtonHidesAfterSkipTimeAndSkipTypesTheObjective()
    {
        var game = Play(2);
        Assert.True(Find("level2").activeSelf);
        Assert.True(Find("skipButton").activeSelf);
        // Level 2 opens with the skip button shown, and it has hidden by 4.1 seconds; SkipCutScene
        // still works after that, and the objective is typed within five more seconds.
        Engine.Run(4.1f);
        Assert.False(Find("skipButton").activeSelf);
        game.SkipCutScene();
        Engine.Run(5);
        Assert.Equal("Reach the bridge.", Text("objectiveTextTyperwithOutCutScene"));
    }

    [Fact]
    public void TestingGameOpensLevelNumber()
    {
        Scenes.testingLevel = 3;
        Play();
        Assert.True(Find("level3").activeSelf);
        Assert.False(Find("level1").activeSelf);
    }

    [Fact]
    public void OkSpawnsTheSelectedPlayerWithCameraHudAndEnemies()
    {
        Play().OkButton();
        Engine.Frame();
        Assert.True(Find("timeBar").activeSelf && Find("pauseButton").activeSelf && Find("gameControlScreen").activeSelf);
        Assert.False(Find("gameObjectiveScreen").activeSelf);
        Assert.True(Player.activeInHierarchy);
        // The spawned player stands at x 10 and is the target of both the camera and the HUD,
        // while the level's cut-scene camera and path are switched off.
        Assert.Equal(10, Player.transform.position.x);
        Assert.Same(Player.GetComponent<CharacterMotor>(), Camera.main.GetComponent<ThirdPersonCamera>().Target);
        Assert.Same(Player.GetComponent<Actor>(), Get<ActorHUD>("actorHud").Player);
        Assert.True(Find("level1EnemyManager").activeSelf);
        Assert.False(Find("level1CutSceneCam").activeSelf || Find("level1CutScenePath").activeSelf);
    }

    [Fact]
    public void TimerRollsOverSoundsTheAlarmAndRunsOut()
    {
        var game = Play();
        game.OkButton();
        Engine.Run(2, 0.1f);
        Assert.Equal("00:57", Text("timeText"));
        // After two seconds the clock reads 00:57. By 50 seconds the alarm is the last clip
        // played, but the level has not failed. By 60 seconds the lose effect has played, the fail
        // screen says Time Over and the clock shows 00:00.
        Engine.Run(48, 0.1f);
        Assert.Same(game.alarm, Sound.lastPlayed);
        Assert.False(Find("levelFailScreen").activeSelf);
        Engine.Run(10, 0.1f);
        Assert.Same(game.loseEffect, Sound.lastPlayed);
        Assert.True(Find("levelFailScreen").activeSelf);
        Assert.Equal("Time Over.", Text("timesUpText"));
        Assert.Equal("00:00", Text("timeText"));
    }

    [Fact]
    public void PauseFreezesTheTimerAndResumeGoesOn()
    {
        var game = Play();
        game.OkButton();
        Engine.Run(2);
        // While the game is paused, three seconds of running leave the clock text unchanged; after
        // resuming, two seconds change it.
        game.PauseGame();
        Assert.True(Find("gamePauseScreen").activeSelf);
        var shown = Text("timeText");
        Engine.Run(3);
        Assert.Equal(shown, Text("timeText"));
        game.ResumeGame();
        Assert.False(Find("gamePauseScreen").activeSelf);
        Engine.Run(2);
        Assert.NotEqual(shown, Text("timeText"));
    }

    [Fact]
    public void LevelCompletedCreditsTheCashAndAdvancesProgress()
    {
        var game = Play();
        game.OkButton();
        // After LevelCompleted(2) the screen is still hidden at 1.9 seconds and shown at 2.1. The
        // earned 100 takes the default 100 cash to 200, progress moves from 1 to 2, and timeScale
        // is left near zero.
        game.LevelCompleted(2);
        Engine.Run(1.9f);
        Assert.False(Find("levelCompletedScreen").activeSelf);
        Engine.Run(0.2f);
        Assert.True(Find("levelCompletedScreen").activeSelf);
        Assert.Equal("Cash earned : 100", Text("currentEarnedCash"));
        Assert.Equal(200, PlayerPrefsManager.GetCash());
        Assert.Same(game.winEffect, Sound.lastPlayed);
        Assert.Equal(2, PlayerPrefsManager.GetLevelsOfStory_One());
        Assert.True(Time.timeScale < 0.001f);
    }

    [Fact]
    public void RateScreenShowsOnEverySecondCompletionUntilRated()
    {
        // The base constructor sets rateScreenCounter to 1, so the first completion shows no rate
        // screen and the second shows it, opening on the like screen. Rating stores 3, opens a
        // link that ends in the application identifier and closes the screen; two more completions
        // then leave it hidden.
        var game = Play();
        game.LevelCompleted();
        Assert.False(Find("gameRateScreen").activeSelf);
        game.LevelCompleted();
        Assert.True(Find("gameRateScreen").activeSelf);
        Assert.True(Find("likeScreen").activeSelf);
        Assert.False(Find("rateScreen").activeSelf);
        Get<RateUs>("gameRateScreen").RateUsButton();
        Assert.Equal(3, PlayerPrefsManager.GetRateGame());
        Assert.EndsWith(Application.identifier, Application.lastOpenedURL);
        Assert.False(Find("gameRateScreen").activeSelf);
        game.LevelCompleted();
        game.LevelCompleted();
        Assert.False(Find("gameRateScreen").activeSelf);
    }

    [Fact]
    public void DoubleRewardComesOnlyFromTheVideoRewardAndPaysTwiceTheCash()
    {
        var game = Play();
        game.LevelCompleted();
        // Without a reward flag, the request only reports the failure and keeps both the button
        // and the cash. Setting doubleReward and running a frame pays another 100, taking cash
        // from 200 to 300, showing 200 earned and hiding the button.
        game.DoubleRewardVideo();
        Assert.Equal("Video Failed to load", Info);
        Assert.True(Find("doubleRewardBtn").activeSelf);
        Assert.Equal(200, PlayerPrefsManager.GetCash());
        AdsManager.instance.doubleReward = true;
        Engine.Frame();
        Assert.False(Find("doubleRewardBtn").activeSelf);
        Assert.Equal(300, PlayerPrefsManager.GetCash());
        Assert.Equal("Cash earned : 200", Text("currentEarnedCash"));
        Assert.Equal("Doubled the reward", Info);
    }

    [Fact]
    public void LevelFailedWaitsOnTheRadialThenShowsTheFinalScreen()
    {
        var game = Play();
        game.OkButton();
        // LevelFailed(1) shows the fail screen on its wait panel by 1.1 seconds. About five
        // seconds later the final panel has replaced it and timeScale is near zero.
        game.LevelFailed(1);
        Engine.Run(1.1f);
        Assert.True(Find("levelFailScreen").activeSelf && Find("levelFailWait").activeSelf);
        Assert.False(Find("levelFailFinal").activeSelf);
        Engine.Run(5);
        Assert.True(Find("levelFailFinal").activeSelf);
        Assert.False(Find("levelFailWait").activeSelf);
        Assert.True(Time.timeScale < 0.001f);
    }

    [Fact]
    public void StopHaltsTheRadial()
    {
        Play().LevelFailed();
        Engine.Run(1);
        // Stopping the radial one second in means the final panel never appears, even five seconds
        // later, and the radial object is hidden.
        Get<LeveFailWaitRadial>("levelFailWait").Stop();
        Engine.Run(5);
        Assert.False(Find("levelFailFinal").activeSelf);
        Assert.False(Find("radial").activeSelf);
    }

    [Fact]
    public void RespawnBringsThePlayerBackAfterFourSecondsAndRunsTheTimer()
    {
        var game = Play();
        game.OkButton();
        Engine.Run(1);
        game.LevelFailed();
        // Health is zeroed first so the respawn can be seen restoring it to 100. The video reports
        // that it could not load, yet the respawn goes ahead: the fail screen closes, the field of
        // view is 120 and the player is placed at height 3.
        Player.GetComponent<CharacterHealth>().Health = 0;
        game.WatchVideoForRespawn();
        Assert.Equal("Rewarded video can not loaded", Info);
        Assert.Equal(120, Camera.main.fieldOfView);
        Assert.False(Find("levelFailScreen").activeSelf);
        Assert.Equal(100, Player.GetComponent<CharacterHealth>().Health);
        Assert.Equal(3, Player.transform.position.y);
        var shown = Text("timeText");
        // The player stays inactive with the clock frozen at 3.9 seconds, and is back with the
        // clock running by 5.1 seconds.
        Engine.Run(3.9f);
        Assert.False(Player.activeSelf);
        Assert.Equal(shown, Text("timeText"));
        Engine.Run(1.2f);
        Assert.True(Player.activeSelf);
        Assert.NotEqual(shown, Text("timeText"));

        // A second failure reaches the final panel, which leaves timeScale near zero; respawning
        // from there still brings the player back and restores timeScale to 1.
        game.LevelFailed();
        Engine.Run(5.1f);
        Assert.True(Find("levelFailFinal").activeSelf);
        game.WatchVideoForRespawn();
        Engine.Run(4.1f);
        Assert.True(Player.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SkipLevelCountsAsACompletionOnlyFromTheVideoReward()
    {
        var game = Play();
        // The request alone changes nothing. Setting skipLevelReward and running a frame counts as
        // a completion: progress goes to 2, cash rises by 100 and the objective screen closes.
        // SkipTheLevel then adds another 100 and shows Level Unlocked.
        game.SkipLevelWatchVideo();
        Assert.Equal("Rewarded video can not loaded", Info);
        Assert.Equal(1, PlayerPrefsManager.GetLevelsOfStory_One());
        Assert.Equal(100, PlayerPrefsManager.GetCash());
        AdsManager.instance.skipLevelReward = true;
        Engine.Frame();
        Assert.Equal(2, PlayerPrefsManager.GetLevelsOfStory_One());
        Assert.Equal(200, PlayerPrefsManager.GetCash());
        Assert.False(Find("gameObjectiveScreen").activeSelf);
        game.SkipTheLevel();
        Assert.Equal("Level Unlocked", Info);
        Assert.Equal(300, PlayerPrefsManager.GetCash());
    }

    [Fact]
    public void NextOpensTheNextLevelAndMainMenuGoesBack()
    {
        var game = Play();
        game.LevelCompleted();
        // Retry reloads level 1 within 0.3 seconds, and the test looks the manager up again after
        // the reload. Next shows the loading screen and opens level 2 with timeScale back at 1,
        // and the main menu button returns to the Menus scene one frame later.
        game.RetryButton();
        Engine.Run(0.3f);
        Assert.True(Find("level1").activeSelf);
        game = Get<GameStateManager>("GameStateManager");
        game.LevelCompleted();
        Assert.Equal(2, PlayerPrefsManager.GetLevelsOfStory_One());
        game.NextButton();
        Assert.True(Find("loading").activeSelf);
        Engine.Run(0.3f);
        Assert.True(Find("level2").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Get<GameStateManager>("GameStateManager").MainMenuButton();
        Engine.Frame();
        Assert.Equal("Menus", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BoughtAdsHideTheButtonsStopInterstitialsAndCloseOpenPanels()
    {
        var game = Play();
        Assert.True(Find("noAdButton").activeSelf);
        // The first pause raises the interstitial counter from 0 to 1. After the purchase,
        // dismissing the message also closes the open pause screen, and pausing again leaves the
        // counter at 1.
        game.PauseGame();
        Assert.Equal(1, GameStateManager.adsCounter);
        game.YesNoAdsPurchased();
        Assert.False(Find("noAdButton").activeSelf);
        Assert.Equal("Congratulation! You removed ads", Info);
        Dismiss();
        Assert.False(Find("gamePauseScreen").activeSelf);
        game.PauseGame();
        Assert.Equal(1, GameStateManager.adsCounter);
    }

    [Fact]
    public void SharedPiecesResetColourTogglePanelsAndCloseWithTheMessage()
    {
        var game = Play();
        var panel = Find("gameObjectivePanelWithoutCutScene");
        // Re-enabling the objective panel resets the image alpha to 0.5 from the opaque colour set
        // here.
        Get<UnityEngine.UI.Image>("img").color = new Color(0, 0, 0, 1);
        panel.SetActive(false);
        panel.SetActive(true);
        Assert.Equal(0.5f, Get<UnityEngine.UI.Image>("img").color.a);
        game.ToggleObject(Find("miniMap"));
        Assert.False(Find("miniMap").activeSelf);
        game.SetTrue(Find("miniMap"));
        Assert.True(Find("miniMap").activeSelf);
        game.SetFalse(Find("miniMap"));
        Assert.False(Find("miniMap").activeSelf);
        Find("skipLevel").SetActive(true);
        Find("doubleReward").SetActive(true);
        // RewardedVideoFailed shows its message, and dismissing that message closes the skip-level
        // and double-reward panels opened just above.
        game.RewardedVideoFailed();
        Assert.Equal("No video found!", Info);
        Dismiss();
        Assert.False(Find("skipLevel").activeSelf || Find("doubleReward").activeSelf);
    }
}
