// The start: launches the game as the engine would (Scenes builds and registers the scenes, then
// loads Splash), runs its frames and plays one short session as a player would, printing after
// each step what the screen shows. There is no store here: a buy ends in the failure handler.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

var shown = new Dictionary<GameObject, string>();

void Step(string what, float seconds = 1 / 30f)
{
    Engine.Run(seconds);
    var info = Scenes.Find("infoDialogeMenu").activeInHierarchy ? Scenes.Get<Text>("infoText").text : "";
    Console.WriteLine($"== {what}\n   scene: {SceneManager.GetActiveScene().name} | cash: {PlayerPrefsManager.GetCash()} | name: {PlayerPrefsManager.GetPlayerName()} | message: {info}");
    foreach (var o in Scenes.All.Where(o => o.activeInHierarchy))
    {
        var value = o.GetComponent<Text>()?.text ?? o.GetComponent<InputField>()?.text;
        if (!string.IsNullOrEmpty(value) && (!shown.TryGetValue(o, out var before) || before != value))
            Console.WriteLine($"   {o.name}: {shown[o] = value}");
    }
}

void Dismiss() => Scenes.Get<InfoDialoge>("infoDialoge").HideDialoges();

Scenes.Launch();
Step("Launch", 0.5f);
Step("Loading", 3);

var menu = Scenes.Get<MainMenu>("MainMenu");
menu.InitializeName();
if (Scenes.Find("nameDialouge").activeSelf)
{
    var names = Scenes.Get<NameManager>("nameDialouge");
    Step("Name dialogue", 6);
    names.SetName();
    Step("OK on an empty field");
    Scenes.Get<InputField>("nameInput").text = "Ace";
    names.SetName();
    Step("OK on a name");
}

menu.GetFreeCoins();
Step("Free coins");
Dismiss();

var settings = Scenes.Get<Settings>("settings");
settings.AmbientMusic.isOn = false;
settings.Set_AmbientMusic();
Step("Music off");

menu.ToggleObject(Scenes.Find("noAdsPanel"));
menu.InappFailedButton();
Step("Buy no ads");
Dismiss();

menu.ToggleObject(Scenes.Find("levelSelectionScreen"));
Step("Level select");
// The story scene opens the level of the stored progress; this build has three.
int level = PlayerPrefsManager.GetLevelsOfStory_One();
if (level <= 3)
{
    Scenes.Get<LevelSelect>("levelSelectionScreen").LoadLevel(level);
    Step("Loading level " + level);
    Step("Level " + level, 0.2f);
    var game = Scenes.Get<GameStateManager>("GameStateManager");
    if (Scenes.Find("skipButton").activeSelf)
        game.SkipCutScene();
    Step("Objective", 7);
    game.OkButton();
    Step("OK");
    // Where the shooter framework would end the level.
    game.LevelCompleted(2);
    Step("Level completed", 2.1f);
    game.DoubleRewardVideo();
    Step("Double reward");
    Dismiss();
    game.MainMenuButton();
    Step("Main menu");
}
Engine.PressKey(KeyCode.Escape);
Step("Escape");
