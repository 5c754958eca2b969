// Stand-in for the MainScene asset (not Unity's scene file): builds in code the objects, components,
// serialized fields, button listeners, animation events and Resources that the scripts expect.
// Art and sound are blank placeholders; sizes are placeholders that put the player on the floor at
// GameManager.floorYPos, ground obstacles in its way, and stars and bonuses within a jump.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets._2D;

public static class MainScene
{
    const int GroundLayer = 8;

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Sets a field by name through reflection, where Unity would fill serialized fields from the
    /// scene file. A name the type lacks makes GetField return null, so the call throws. A private
    /// field declared only on a base class is not found this way either.
    /// </summary>
    static T With<T>(this T target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }

    static Text Label(string name, Transform parent, string key = null)
    {
        GameObject go = Make(name, parent);
        if (key != null) go.AddComponent<LocalText>().key = key;
        return go.AddComponent<Text>();
    }

    static Button Button(string name, Transform parent, UnityAction click, string key = null)
    {
        Button button = (key == null ? Make(name, parent) : Label(name, parent, key).gameObject).AddComponent<Button>();
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    static Animator Animator(GameObject go, bool unscaledTime, params (string trigger, (float, string)[] events)[] clips)
    {
        Animator animator = go.AddComponent<Animator>();
        animator.unscaledTime = unscaledTime;
        foreach (var clip in clips) animator.clips[clip.trigger] = clip.events;
        return animator;
    }

    static GameObject Prefab(string name, Vector2 box, Vector2 offset, bool trigger)
    {
        GameObject go = Make(name);
        BoxCollider2D collider = go.AddComponent<BoxCollider2D>();
        collider.size = box;
        collider.offset = offset;
        collider.isTrigger = trigger;
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static GameObject Pool(string name, GameObject prefab, int amount)
    {
        ObjectPooler pool = Make(name).AddComponent<ObjectPooler>();
        pool.pooledObject = prefab;
        pool.pooledAmount = amount;
        return pool.gameObject;
    }

    /// <summary>
    /// Engine's scene load runs this while Awake is held back, so every object and field below
    /// exists before any Awake runs, as when Unity loads a scene.
    /// </summary>
    public static void Build()
    {
        // Unity would keep each button's click target in the scene. Here the listeners are lambdas
        // that capture these variables rather than their current null values, so clicks reach the
        // managers assigned at the end of Build.
        MenuManager menu = null;
        GameManager game = null;
        GoogleMobileAdsDemoScript ads = null;

        GameObject explosion = Make("Explosion");
        explosion.AddComponent<Explosion>();
        explosion.MakePrefab();

        GameObject bonusImage = Make("BonusImage");
        bonusImage.AddComponent<Image>();
        bonusImage.MakePrefab();

        // The effect's clip ends just before the Shield runs out, so the coroutine that it starts on
        // this object can end the bonus before the object goes.
        GameObject bonusEffect = Make("BonusEffect");
        bonusEffect.AddComponent<BonusTime>();
        bonusEffect.AddComponent<Shield>();
        Animator(bonusEffect, false, ("", new[] { (Player.invinsiblePeriod - 0.1f, "StrartBunusTime") }));
        bonusEffect.MakePrefab();

        for (int i = 0; i < 10; i++)
        {
            GameObject player = Prefab("Player" + i, new Vector2(1, 2), new Vector2(0, 1), false);
            player.tag = "Player";
            player.AddComponent<Player>().With("whatIsGround", (LayerMask)(1 << GroundLayer)).bonusImage = bonusImage;
            Animator(player, false, ("", new[] { (0f, "SetRunShadow") }), ("run", new[] { (0f, "SetRunShadow") }),
                ("jump", new[] { (0f, "SetJumpShadow"), (1.1f, "SetRunShadow") }), ("slide", new[] { (0f, "SetSlideShadow"), (0.6f, "SetRunShadow") }),
                ("speed_run", new[] { (0f, "SetSpeedRunShadow") }));
            Rigidbody2D body = player.AddComponent<Rigidbody2D>();
            body.mass = 15;
            body.gravityScale = 3;
            Make("GroundCheck", player.transform);
            Resources.Add("Player" + i, player.MakePrefab());
        }

        var floors = new List<GameObject>();
        for (int i = 1; i <= 50; i++)
        {
            GameObject floor = Prefab("Floor" + i, new Vector2(2, 1), new Vector2(0, -0.5f), false);
            floor.layer = GroundLayer;
            floor.AddComponent<Platform>();
            floors.Add(floor.MakePrefab());
        }

        GameObject star = Prefab("Star", new Vector2(1, 1), new Vector2(0, 0), true);
        star.AddComponent<Star>();
        Animator(star, false);
        star.MakePrefab();

        var enemies = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            enemies[i] = Prefab("Enemy" + i, new Vector2(1, 1), new Vector2(0, 0.5f), false);
            enemies[i].AddComponent<Enemy>().explosion = explosion;
            Animator(enemies[i], false);
            enemies[i].AddComponent<Rigidbody2D>().gravityScale = i == 1 ? 0 : 1;
            if (i == 1) enemies[i].AddComponent<UpDownMove>();
            enemies[i].MakePrefab();
        }

        GameObject bonus = Prefab("Bonus", new Vector2(1, 1), new Vector2(0, 0), true);
        bonus.AddComponent<Bonus>();
        bonus.MakePrefab();

        GameObject cloud = Make("Cloud");
        cloud.AddComponent<SpriteRenderer>();
        cloud.AddComponent<Cloud>();
        cloud.MakePrefab();

        GameObject playerImageUI = Make("PlayerImageUI");
        playerImageUI.AddComponent<Image>();
        Animator(playerImageUI, true);
        playerImageUI.MakePrefab();

        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<Camera2DFollow>();
        Make("GenerationPoint", camera.transform).transform.localPosition = new Vector3(15, 0, 0);
        Make("DestructionPoint", camera.transform).transform.localPosition = new Vector3(-20, 0, 0);

        GameObject spawnPoint = Make("SpawnPoint");
        spawnPoint.transform.position = new Vector3(0, GameManager.floorYPos, 0);

        LevelGenerator level = Make("LevelGenerator").AddComponent<LevelGenerator>();
        level.floorList = floors;
        level.backgroundList = Enumerable.Range(1, 50).Select(i => new Sprite { name = "Background" + i }).ToList();

        GameObject platforms = Make("PlatformGenerator");
        platforms.AddComponent<PlatformGenerator>().floorElement = floors[0].transform;
        platforms.AddComponent<ObjectPooler>().pooledAmount = 10;

        Pool("StarGenerator", star, 5).AddComponent<StarGenerator>();
        Pool("BonusGenerator", bonus, 1).AddComponent<BonusGenerator>();
        Pool("CloudGenerator", cloud, 3).AddComponent<CloudGenerator>();

        GameObject enemyGenerator = Make("EnemyGenerator");
        enemyGenerator.AddComponent<EnemyPooler>().pooledObjects = enemies;
        enemyGenerator.AddComponent<EnemyGenerator>();

        GameObject background = Make("Background");
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<BackgroundGenerator>();

        GameObject shadow = Make("PlayerShadow");
        shadow.transform.position = new Vector3(0, GameManager.floorYPos, 0);
        shadow.AddComponent<SpriteRenderer>();
        shadow.AddComponent<PlayerShadow>();

        Make("knife1").AddComponent<SpriteRenderer>();

        GameObject audio = Make("AudioManager");
        audio.AddComponent<AudioSource>();
        AudioManager sounds = audio.AddComponent<AudioManager>();
        foreach (FieldInfo field in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            field.SetValue(sounds, new AudioClip { name = field.Name });
        Make("BackgroundAudio").AddComponent<AudioSource>();

        Make("AdManager").AddComponent<AdManager>();
        ads = Make("GoogleMobileAdsDemoScript").AddComponent<GoogleMobileAdsDemoScript>();
        // Unlike a TextAsset kept in a Unity scene, the CSV is read from disk under
        // Application.dataPath each time the scene is built, and a missing file throws and stops
        // the build.
        Make("LocalizationParser").AddComponent<LocalizationParser>().csvFile =
            new TextAsset(File.ReadAllText(Path.Combine(Application.dataPath, "LocalizationManager.csv")));

        Transform canvas = Make("Canvas").transform;

        Transform mainMenu = Make("MainMenuPanel", canvas).transform;
        Button("PlayButton", mainMenu, () => menu.Play(), "play");
        Label("CurrentLevelText", mainMenu);
        Label("ScoreToWinText", Make("ScoreToWinPanel", mainMenu).transform);
        Label("TimeToWinText", Make("TimeToWinPanel", mainMenu).transform);
        Label("ObstaclesToWinText", Make("ObstaclesToWinPanel", mainMenu).transform);
        Button("SoundOffButton", mainMenu, () => menu.SoundTrigger(false));
        Button("SoundOnButton", mainMenu, () => menu.SoundTrigger(true));
        Animator(Button("OnSkinsPanelButton", mainMenu, () => menu.OnSkinsPanel(), "skins").gameObject, true);
        Button("QuitButton", mainMenu, () => menu.Quit(), "quit");
        Button("RateButton", mainMenu, () => menu.OnSettingsRate(), "rate");
        Button("MenuRewardedVideoButton", mainMenu, () => ads.ShowRewardedVideo(), "video");
        Transform board = Make("BordPanel", mainMenu).transform;
        Label("StarsText", board).gameObject.AddComponent<CoinsText>().isStars = true;
        Label("SaucesText", board).gameObject.AddComponent<CoinsText>();

        Transform skins = Make("SkinsPanel", canvas).transform;
        int[][] prices = { new[] { 0, 0 }, new[] { 20, 0 }, new[] { 40, 0 }, new[] { 0, 5 }, new[] { 60, 2 },
            new[] { 80, 4 }, new[] { 100, 6 }, new[] { 0, 10 }, new[] { 150, 10 }, new[] { 200, 20 } };
        for (int i = 0; i < 10; i++)
        {
            Transform item = Make("Skin" + i, skins).transform;
            Transform pricePanel = Make("Skin" + i + "PricePanel", item).transform;
            item.gameObject.AddComponent<SkinItem>().With("index", i).With("title", "Skin " + (i + 1)).With("price", prices[i].ToList())
                .With("skin", new Sprite { name = "Skin" + i }).With("skinImage", Make("Skin" + i + "Image", item).AddComponent<Image>())
                .With("skinText", Label("Skin" + i + "Title", item)).With("pricePanel", pricePanel.gameObject)
                .With("skinCostText", Label("Skin" + i + "Cost", pricePanel)).With("button", Button("Skin" + i + "Button", item, null))
                .With("buttonText", Label("Skin" + i + "ButtonText", item));
        }
        Label("ShopStarsText", skins).gameObject.AddComponent<CoinsText>().isStars = true;
        Label("ShopSaucesText", skins).gameObject.AddComponent<CoinsText>();
        Button("BackButton", skins, () => menu.OnBack(), "back");
        Button("WatchAdButton", skins, () => menu.OnWatchAd(), "watchAd");

        GameObject adModal = Make("AdModalPanel", canvas, false);
        Label("AdModalText", adModal.transform, "adModal");
        Button("AdModalBackButton", adModal.transform, () => menu.OnBackAdModal(), "back");

        GameObject tutorialPanel = Make("TutorialPanel", canvas);
        Animator(tutorialPanel, true, ("tutorial2", new[] { (0.3f, "CreateExploision") }));
        GameObject tutorial1 = Make("Tutorial1", tutorialPanel.transform, false);
        GameObject tutorial2 = Make("Tutorial2", tutorialPanel.transform, false);
        Label("Tutorial1Text", tutorial1.transform, "tutorial1");
        Label("Tutorial2Text", tutorial2.transform, "tutorial2");
        Button nextTutorial = Button("NextTutorialButton", tutorialPanel.transform, () => menu.NextTutorial(), "next");
        Button("SkipTutorialButton", tutorialPanel.transform, () => menu.OnSkipTutorialPanel(), "skip");
        Transform playerImageUITransform = Make("PlayerImageUITransform", tutorialPanel.transform).transform;
        tutorialPanel.AddComponent<TutorialManager>().With("explosion", explosion).With("explosionPoint", Make("ExplosionPoint", tutorialPanel.transform));

        Transform hud = Make("HUD", canvas).transform;
        Animator(Button("MenuButton", hud, () => game.ShowMenu("pause")).gameObject, true);
        Button("SoundOffButton1", hud, () => menu.SoundTrigger(false));
        Label("StarText", Make("ScorePanel", hud).transform);
        Transform timePanel = Make("TimePanel", hud).transform;
        Label("TimeToPassText", timePanel);
        Make("TimeToPassLevel", timePanel).AddComponent<Image>().fillAmount = 0;
        Label("BrokenObstaclesText", Make("BrokenObstaclesPanel", hud).transform);
        Make("BonusImageTransform", hud);
        Animator(Label("WinLevelText", hud, "win").gameObject, false);

        GameObject menuPanel = Make("MenuPanel", canvas);
        Animator(menuPanel, true, ("hideMenuPanel", new[] { (0.5f, "Over") }));
        menuPanel.AddComponent<MenuPanelScript>();
        Label("MenuText", menuPanel.transform);
        Button("ResumeButton", menuPanel.transform, () => game.Resume(), "resume");
        Button("RetryButton", menuPanel.transform, () => menu.OnMainMenuPanel("retry"), "retry");
        Button("NextLevelButton", menuPanel.transform, () => game.LoadSceneAndPlay(), "nextLevel");
        Button("HomeButton", menuPanel.transform, () => menu.OnMainMenuPanel("menu"), "menu");
        Label("NextLevelConditionsText", Make("NextLevelConditionsPanel", menuPanel.transform).transform);
        GameObject coinsPanel = Make("CurrentCoinsPanel", menuPanel.transform, false);
        Text currentStars = Label("CurrentStarsText", coinsPanel.transform);
        Text currentSauces = Label("CurrentSaucesText", coinsPanel.transform);
        Button("X2Button", coinsPanel.transform, () => game.WatchX2(), "x2");
        Button("RewardedVideoButton", coinsPanel.transform, () => ads.ShowRewardedVideo(), "video");

        menu = Make("MenuManager").AddComponent<MenuManager>().With("Tutorial1", tutorial1).With("Tutorial2", tutorial2)
            .With("NextTutorialButton", nextTutorial.gameObject).With("PlayerImageUI", playerImageUI)
            .With("PlayerImageUITransform", playerImageUITransform).With("adModalPanel", adModal);
        game = Make("GameManager").AddComponent<GameManager>().With("spawnPoint", spawnPoint.transform)
            .With("currentStarsText", currentStars).With("currentSaucesText", currentSauces).With("currentCoinsPanel", coinsPanel);
        game.bonusEffect = bonusEffect;
    }
}
