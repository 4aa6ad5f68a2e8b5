using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test launches the game anew through the example's scenes, from an empty store.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Scenes.iap = Splash.IAP.HaveIAP;
        Scenes.deleteAll = false;
        Scenes.testingLevel = 0;
        GameStateManager.rateScreenCounter = 1;
        GameStateManager.adsCounter = 0;
        LevelSelect.adsCounter = 0;
        Application.lastOpenedURL = null;
        Application.quitRequested = false;
    }

    /// <summary>Launches and runs until the Splash scene has opened the menus.</summary>
    protected static void Launch()
    {
        Scenes.Launch();
        Engine.Run(3.3f);
    }

    /// <summary>Launches, then opens the level at the given progress from level select.</summary>
    protected static GameStateManager Play(int progress = 1)
    {
        Launch();
        PlayerPrefsManager.SetLevelsOfStory_One(progress);
        Find("levelSelectionScreen").SetActive(true);
        Get<LevelSelect>("levelSelectionScreen").LoadLevel(progress);
        Engine.Run(0.3f);
        return Get<GameStateManager>("GameStateManager");
    }

    protected static GameObject Find(string name) => Scenes.Find(name);

    protected static T Get<T>(string name) => Scenes.Get<T>(name);

    protected static string Text(string name) => Get<Text>(name).text;

    /// <summary>The message of the info dialogue, null while it is closed.</summary>
    protected static string Info => Find("infoDialogeMenu").activeSelf ? Text("infoText") : null;

    protected static void Dismiss() => Get<InfoDialoge>("infoDialoge").HideDialoges();
}
