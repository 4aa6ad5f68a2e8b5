/*
 * Builds the game's three scenes in code for Engine and keeps a name-to-object table for the scene
 * built last. Launch registers Splash, Menus and StoryOne_Levels in that order and asks for index
 * 0. Whenever Engine loads one of them, Build clears the table, runs that scene's method, which
 * makes objects and components through Object and Add, and then runs Wire. Wire fills each
 * still-null public reference field of the game's scripts with the object named after that field.
 * Find and Get read only that table, so an object made by an earlier scene, even one kept across
 * loads, can't be found by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CoverShooter;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of starting the game: builds the three scenes in code from the game's own
/// classes, as the engine would load them, and registers them in build order. Objects are named
/// after the fields that point at them, one object per name in a scene; art stays blank.
/// </summary>
public static class Scenes
{
    /// <summary>How this build is set up; the tests may change it before a launch.</summary>
    public static Splash.IAP iap = Splash.IAP.HaveIAP;
    /// <summary>
    /// Copied into Splash when the Splash scene is built, like iap above, so a change takes effect
    /// only at the next build of that scene.
    /// </summary>
    public static bool deleteAll;
    /// <summary>
    /// Above 0, LevelLoader gets testingGame true and this number as its level; at 0 testingGame
    /// stays false.
    /// </summary>
    public static int testingLevel;

    /// <summary>Panels the game opens on demand start hidden.</summary>
    static readonly string[] hidden =
    {
        "infoDialogeMenu", "noAdsPanel", "unockAllPanel", "loadingScreen", "Loading", "loading", "charSelection",
        "nameDialouge", "levelSelectionScreen", "gameObjectiveScreen", "gameObjectivePanelWithoutCutScene",
        "levelCompletedScreen", "gameRateScreen", "levelFailScreen", "levelFailWait", "levelFailFinal",
        "gamePauseScreen", "skipLevel", "removeAds", "doubleReward", "prefabs", "episodeOneLevels",
    };

    /// <summary>
    /// One object per name: a second Object call with a name already here returns the first object
    /// and ignores the new parent.
    /// </summary>
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
    /// <summary>
    /// Every script Add has made from the game's own assembly, each listed once; Wire walks this
    /// list and may add to it as it goes.
    /// </summary>
    static readonly List<Component> scripts = new List<Component>();

    /// <summary>Every object of the scene last built, in the order it was made.</summary>
    public static IEnumerable<GameObject> All => named.Values;

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for a name the last built scene did not
    /// make.
    /// </summary>
    public static GameObject Find(string name) => named[name];

    /// <summary>
    /// Gives null when the object has no component of that type.
    /// </summary>
    public static T Get<T>(string name) => named[name].GetComponent<T>();

    /// <summary>Registers the scenes in build order and loads the first, as the engine does at launch.</summary>
    public static void Launch()
    {
        // Clears the objects of any earlier launch, kept ones included, and the registered scenes,
        // so Launch can run again and build order restarts at 0.
        Engine.Reset();
        Engine.AddScene("Splash", () => Build(SplashScene));
        Engine.AddScene("Menus", () => Build(MenusScene));
        Engine.AddScene("StoryOne_Levels", () => Build(StoryOneScene));
        // Only marks the scene as pending: Splash is built at the start of the next Engine frame,
        // so nothing here exists until the first frame runs.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

    static void Build(Action scene)
    {
        // Clearing first makes every name refer to the new scene only.
        named.Clear();
        scripts.Clear();
        scene();
        // Runs after the scene method, so the values that method set are kept, because Wire skips
        // fields that are not null.
        Wire();
    }

    static void SplashScene()
    {
        var splash = Add<Splash>("Splash");
        splash.iap = iap;
        splash.deleteAll = deleteAll;
        Add<AdsManager>("adsManager");
    }

    static void MenusScene()
    {
        Add<MainMenu>("MainMenu");
        Add<TextTyper>("nameText");
        var nameManager = Add<NameManager>("nameDialouge");
        // Set before Wire runs; otherwise Wire would give this field a separate object called
        // namePanel.
        nameManager.namePanel = nameManager.gameObject;
        Add<InputField>("nameInput");
        Add<Text>("placeholderText");
        var levelSelect = Add<LevelSelect>("levelSelectionScreen");
        // Select passes 1, 2 and 3, which makes levelButton1 to levelButton3, each with a label
        // and a lock.
        levelSelect.storyLevel_One = Enumerable.Range(1, 3).Select(LevelButton).ToArray();
        var episodes = Add<LevelOnOff>("episodes");
        // The cast always succeeds here, because each GameObject is built with a RectTransform.
        episodes.Episodes = Enumerable.Range(1, 3).Select(i => (RectTransform)Object("episode" + i).transform).ToArray();
        episodes.level = new[] { Object("episodeOneLevels") };
        episodes.T = (RectTransform)Object("T").transform;
        episodes.T.anchoredPosition = new Vector2(-400, 0);
    }

    static GameObject LevelButton(int number)
    {
        var button = Object("levelButton" + number);
        button.AddComponent<Button>();
        // The label and lock are children of the button, so they are active in the hierarchy only
        // while their button is.
        Object("levelButton" + number + "Label", button).AddComponent<Text>();
        Object("levelButton" + number + "Lock", button);
        return button;
    }

    static void StoryOneScene()
    {
        var manager = Add<GameStateManager>("GameStateManager");
        manager.gameObject.AddComponent<AudioSource>();
        // prefabs is in the hidden list, so player, playerCam and customGranede start inactive in
        // the hierarchy. A clone of one of them has no parent, and because it copies the
        // original's own active flag it comes out active.
        var prefabs = Object("prefabs");
        var player = Object("player", prefabs);
        player.AddComponent<CharacterMotor>();
        player.AddComponent<Actor>();
        player.AddComponent<CharacterHealth>();
        manager.players = new[] { player };
        var playerCam = Object("playerCam", prefabs);
        playerCam.AddComponent<ThirdPersonCamera>();
        playerCam.AddComponent<Camera>();
        Object("customGranede", prefabs);
        Add<ActorHUD>("actorHud");
        Add<HealthBar>("healthbar");
        manager.noAdButton = new[] { Object("noAdButton") };
        Add<LeveFailWaitRadial>("levelFailWait", Object("levelFailScreen"));
        // The object already exists from the line above, so the table is read directly to get it
        // as the parent.
        Object("levelFailFinal", named["levelFailScreen"]);
        Add<RateUs>("gameRateScreen");
        Object("likeScreen", named["gameRateScreen"]);
        Object("rateScreen", named["gameRateScreen"]);
        // Add returns the component, so its colour is set in the same line.
        Add<SettingAlphaObjective>("gameObjectivePanelWithoutCutScene").c = new Color(1, 1, 1, 0.5f);
        Add<TextTyper>("objectiveTextTyper");
        Add<TextTyper>("objectiveTextTyperwithOutCutScene");
        var loader = Add<LevelLoader>("levelLoader");
        loader.testingGame = testingLevel > 0;
        loader.levelNumber = testingLevel;
        loader.levels = new[]
        {
            Level(1, "Clear the village of enemies.", 100, cutScene: false, useTime: true),
            Level(2, "Reach the bridge.", 200, cutScene: true, useTime: false),
            Level(3, "Hold the hill.", 300, cutScene: false, useTime: false),
        };
    }

    /// <summary>A level of LevelLoader with its own spawn point, enemies and cut-scene pieces.</summary>
    static GameObject Level(int number, string objective, int cash, bool cutScene, bool useTime)
    {
        // The number keeps the names unique per level, which the one-object-per-name table
        // requires: level2, level2SpawnPoint and so on.
        var level = Object("level" + number);
        // Each level starts inactive, so its LevelManager gets no Awake until the game activates
        // that level.
        level.SetActive(false);
        var manager = level.AddComponent<LevelManager>();
        manager.objective = objective;
        manager.onLevelCompleteCash = cash;
        manager.haveCutScene = cutScene;
        manager.useTime = useTime;
        manager.minutes = 1;
        manager.seconds = 0;
        manager.spawnPoint = Object("level" + number + "SpawnPoint", level).transform;
        // Each level gets its own position: level 2 spawns at (20, 0, 5).
        manager.spawnPoint.position = new Vector3(10 * number, 0, 5);
        manager.enemyManager = Object("level" + number + "EnemyManager", level);
        manager.enemyManager.SetActive(false);
        manager.cutSceneCam = Object("level" + number + "CutSceneCam", level);
        manager.cutScenePath = Object("level" + number + "CutScenePath", level);
        return level;
    }

    static GameObject Object(string name, GameObject parent = null)
    {
        // An existing object is returned as it is, without a new parent or hidden check.
        if (named.TryGetValue(name, out var existing))
            return existing;
        var created = named[name] = new GameObject(name);
        if (parent != null)
            created.transform.SetParent(parent.transform);
        // The hidden list is checked only when an object is created.
        if (hidden.Contains(name))
            created.SetActive(false);
        return created;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component => (T)Add(typeof(T), name, parent);

    static Component Add(Type type, string name, GameObject parent = null)
    {
        var owner = Object(name, parent);
        // Reuses a component of that type or a derived one, so adding the same type twice on one
        // name gives one component.
        var component = owner.GetComponent(type) ?? owner.AddComponent(type);
        // A TextTyper gets a Text on its own object, reused if one is already there.
        if (component is TextTyper typer)
            typer.textt = owner.GetComponent<Text>() ?? owner.AddComponent<Text>();
        // Only scripts from GameStateManager's assembly are wired, and each is listed once.
        if (type.Assembly == typeof(GameStateManager).Assembly && !scripts.Contains(component))
            scripts.Add(component);
        return component;
    }

    /// <summary>
    /// Gives every reference field of the game's scripts still empty the object of its name, made
    /// with a component of the field's type where it has none yet.
    /// </summary>
    static void Wire()
    {
        // Loops by index because Add can append newly made scripts during the loop; these are then
        // wired in turn, and a foreach would throw on the change.
        for (int i = 0; i < scripts.Count; i++)
            foreach (var field in scripts[i].GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // Fields already set are skipped, and so are array and list fields, because
                // AddComponent fills those with empty collections.
                if (field.GetValue(scripts[i]) != null)
                    continue;
                var type = field.FieldType;
                // Scripts whose fields share a name get the same object: two fields called
                // loadingScreen both point at one object. Strings and other types outside these
                // four cases stay null.
                if (type == typeof(GameObject))
                    field.SetValue(scripts[i], Object(field.Name));
                else if (typeof(Transform).IsAssignableFrom(type))
                    field.SetValue(scripts[i], Object(field.Name).transform);
                else if (typeof(Component).IsAssignableFrom(type))
                    field.SetValue(scripts[i], Add(type, field.Name));
                else if (type == typeof(AudioClip))
                    field.SetValue(scripts[i], new AudioClip());
            }
    }
}
