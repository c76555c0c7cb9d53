/*
 * Builds the menu and game scenes in code. Register sets the player settings and the screen, then
 * stores Menu as build index 0 and Game as 1, and Host.Load runs them later. While a builder runs,
 * AddComponent wakes nothing; afterwards Host.Load sends Awake and OnEnable to each active root
 * and its children. Game wires the GameController's windows, labels, inventory arrays, locations
 * and archer parts, then turns the arrows, bots, effects and walking bots into prefabs. Menu makes
 * the menu scripts, the link buttons and a hidden rating window. Small helpers place, hide, label
 * and tag the objects.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, laid out in code as the scene files would hold them: build index 0 is the menu and
/// 1 the game. Sprites are blank placeholders; prefabs are kept out of the scene.
/// </summary>
public static class Layout
{
    /// <summary>
    /// Fourteen names; Game gives each one its own root object with an AudioSource, in this order.
    /// </summary>
    static readonly string[] sounds =
    {
        "SoundLose", "SoundClick", "SoundBow", "SoundBow1", "SoundMagic", "SoundHit", "SoundMagicShot", "SoundFire",
        "SoundExplosion", "SoundHitSword", "SoundDeath", "SoundDeath1", "SoundSword", "SoundDeathZombie"
    };

    /// <summary>
    /// Registers both scenes and sets the player settings and the screen.
    /// </summary>
    public static void Register()
    {
        Host.companyName = "Lanridor";
        Host.productName = "Archery";
        Host.bundleIdentifier = "com.lanridor.archery";
        Host.screenWidth = 1280;
        Host.screenHeight = 720;
        // The builders are only stored here; SceneManager.LoadScene runs one later, after
        // destroying every root not kept by DontDestroyOnLoad.
        Host.RegisterScene(0, Menu);
        Host.RegisterScene(1, Game);
    }

    static void Game()
    {
        foreach (string sound in sounds)
        {
            Make(sound).AddComponent<AudioSource>();
        }
        GameController game = Make("GameController").AddComponent<GameController>();
        Make("Swipe").AddComponent<SimpleSwipe>();

        game.windowGame = Make("WindowGame");
        game.textMoney = Label("Money", game.windowGame);
        game.textCountKills = Label("Kills", game.windowGame);
        game.btnSwipe = Label("SwipeButton", game.windowGame, "ready").gameObject;
        // A hidden window is an inactive root, so Host.Load skips it and its labels stay out of
        // Play.Show until SetActive(true) wakes them.
        game.windowPause = Hidden("WindowPause");
        game.textMoneyInPause = Label("Money", game.windowPause);
        game.windowLose = Hidden("WindowLose");
        game.textScores = Label("Scores", game.windowLose);
        game.killCountLoseWindow = Label("Kills", game.windowLose);
        game.loseScores = Label("Money", game.windowLose);

        game.windowInventory = Hidden("WindowInventory");
        game.btnFirstHelm = Make("FirstHelm", game.windowInventory).AddComponent<Button>();
        // The first helm's button and its count Text share one object, so Play.Show prints the
        // count together with the button's off state.
        game.textCountFirstHat = game.btnFirstHelm.gameObject.AddComponent<Text>();
        game.countHats = new int[10];
        game.buttonHats = new Button[10];
        game.imagePadlogHats = new GameObject[10];
        // The ten hat buttons start off, and their chosen marks start hidden; Play maps ChooseHat
        // 0 to btnFirstHelm, not to buttonHats[0].
        for (int i = 0; i < 10; i++)
        {
            game.buttonHats[i] = Label("HatButton" + i, game.windowInventory, "hat").gameObject.AddComponent<Button>();
            game.buttonHats[i].interactable = false;
            game.imagePadlogHats[i] = Label("Hat" + i, game.windowInventory, "chosen").gameObject;
            game.imagePadlogHats[i].SetActive(false);
        }
        game.countArrows = new int[4];
        game.arrowsButtons = new Button[4];
        game.textArrowCount = new Text[4];
        // Each arrow button object carries both the Button and its count Text.
        for (int i = 0; i < 4; i++)
        {
            GameObject button = Make("ArrowButton" + i, game.windowInventory);
            game.arrowsButtons[i] = button.AddComponent<Button>();
            game.textArrowCount[i] = button.AddComponent<Text>();
        }

        game.backFon = Enumerable.Range(0, 5).Select(i => new Sprite()).ToArray();
        game.hatsOnPlayer = Enumerable.Range(0, 10).Select(i => new Sprite()).ToArray();
        game.objectFon = Make("Background");
        game.objectFon.AddComponent<SpriteRenderer>();

        // Three locations with 3, 4 and 4 spawn points and a point for the second bot each.
        game.Location = new GameObject[3];
        game.spawnTwoBot = new GameObject[3];
        GameObject[][] points = new GameObject[3][];
        for (int l = 0; l < 3; l++)
        {
            game.Location[l] = Hidden("Location" + (l + 1));
            // Location1 gets 3 points and the others 4; point k sits at local (4+k, -1+k), so
            // Point2 is at (6, 1). Each location is a root at the origin, so these are also world
            // positions.
            points[l] = Enumerable.Range(0, l == 0 ? 3 : 4).Select(k => Make("Point" + k, game.Location[l], 4 + k, -1 + k)).ToArray();
            game.spawnTwoBot[l] = Make("SecondBotPoint", game.Location[l], 7, 2);
        }
        game.positions1 = points[0];
        game.positions2 = points[1];
        game.positions3 = points[2];

        // The children below are placed relative to the archer at (-5, -1), so HandArcher ends up
        // at world (-4.9, -1) and ArrowPlace at (-4.6, -1).
        game.archery = Make("Archer", null, -5, -1);
        game.transformBeforeStrike = Make("BeforeStrike", game.archery, 0.1f, 0).transform;
        game.transformAfterStrike = Make("AfterStrike", game.archery, -0.1f, 0).transform;
        game.handArcher = Make("HandArcher", game.archery, 0.1f, 0);
        game.transformArrow = Make("ArrowPlace", game.handArcher, 0.3f, 0).transform;
        game.Bow = Make("Bow", game.archery, 0.2f, 0);
        game.Hat = Part("Hat", game.archery, "Untagged", 0, 0.6f);
        game.Hat.AddComponent<SpriteRenderer>();
        Part("PlayerHead", game.archery, "PlayerHead", 0, 0.5f);
        Part("PlayerBody", game.archery, "PlayerBody", 0, 0);
        Part("PlayerZone", game.archery, "PlayerZone", 1, 0);
        // Ground is a root with a kinematic collider and the tag Target, at (0, -2).
        Part("Ground", null, "Target", 0, -2);

        game.lightHelm = Make("LightHelm");
        game.lightHelm.AddComponent<SpriteRenderer>();
        game.lightHelm.AddComponent<Rigidbody2D>().isKinematic = true;
        game.lightHelm.AddComponent<BoxCollider2D>();
        // Host.Prefab removes the object and its subtree from the scene, so it gets no messages
        // and Find can't return it; only copies made by Instantiate take part in play.
        Host.Prefab(game.lightHelm);
        // Index 0 is the plain arrow, then the fire, bomb and magic arrows; at most one flag is
        // set on each.
        game.arrows = new[] { Arrow("Arrow"), Arrow("ArrowFire", fire: true), Arrow("ArrowBomb", bomb: true), Arrow("ArrowMagic", magic: true) };
        // All three bot prefabs share this one array of enemy arrow prefabs.
        GameObject[] enemyArrows = { Arrow("EnemyArrow"), Arrow("EnemyArrowFire", fire: true), Arrow("EnemyArrowBomb", bomb: true), Arrow("EnemyArrowMagic", magic: true) };
        // The plain bot gets no helm; for the others the helm name is also the helm part's tag.
        game.allTypesBots = new[] { Bot("Bot", null, enemyArrows), Bot("BotLight", "BotLightHelm", enemyArrows), Bot("BotFull", "BotFullHelm", enemyArrows) };
        game.particleBlood = Make("Blood");
        game.particleBlood.AddComponent<ParticlesController>().maxTime = 1;
        Host.Prefab(game.particleBlood);
        game.fire = Make("Fire");
        game.fire.AddComponent<FireController>().isFire = true;
        game.fire.AddComponent<CircleCollider2D>();
        Host.Prefab(game.fire);
        game.explosion = Make("Explosion");
        game.explosion.AddComponent<FireController>().isExplosion = true;
        // The explosion's collider starts disabled, and Host.Touch ignores a disabled collider.
        game.explosion.AddComponent<CircleCollider2D>().enabled = false;
        Host.Prefab(game.explosion);

        // The spawn point at (8, -1) holds two walking-bot prefabs: index 0 is not a zombie, index
        // 1 is.
        Make("SpawnPoint", null, 8, -1).AddComponent<SpawnPoint>().zomby = new[] { WalkBot("WalkBot", false), WalkBot("Zombie", true) };
    }

    static void Menu()
    {
        Make("MenuManager").AddComponent<MenuManager>();
        Make("LoadParametrs").AddComponent<LoadParametrs>();
        GameObject menu = Make("WindowMenu");
        GameObject policy = Make("Policy", menu, -3, -2);
        policy.AddComponent<BtnUrl>();
        GameObject store = Make("Store", menu, 0, -2);
        store.AddComponent<BtnUrl>();
        GameObject moreGames = Make("MoreGames", menu, 3, -2);
        // isMoreGames is non-public, so it is set through reflection; the Policy and Store links
        // keep the field's default.
        typeof(BtnUrl).GetField("isMoreGames", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(moreGames.AddComponent<BtnUrl>(), true);
        Make("YouTube", menu, 3, 2).AddComponent<ButtonYouTube>();
        // Four texts for the loading label, from no dots up to three.
        Label("Loading", menu).gameObject.AddComponent<LoadingAnim>().texts = new[] { "Loading", "Loading.", "Loading..", "Loading..." };
        CheatsOn cheats = Make("Cheats", menu).AddComponent<CheatsOn>();
        cheats.button = Label("CheatButton", menu, "cheats").gameObject;
        cheats.button.SetActive(false);
        // The Resizer gets the three link buttons in left-to-right order: x = -3, 0 and 3.
        Make("Resizer").AddComponent<Resizer>().btn = new[] { policy, store, moreGames };

        // The rating window starts inactive, so FlurryOn's OnEnable runs only when the window is
        // first shown, not at scene load.
        GameObject window = Hidden("Rate");
        RateAs rate = window.AddComponent<RateAs>();
        rate.starsOn = Enumerable.Range(1, 5).Select(i => Label("StarOn" + i, window, "*").gameObject).ToArray();
        rate.starsOff = Enumerable.Range(1, 5).Select(i => Label("StarOff" + i, window, "-").gameObject).ToArray();
        // Only the lit stars are hidden; the five unlit ones stay active inside the hidden window.
        foreach (GameObject star in rate.starsOn)
        {
            star.SetActive(false);
        }
        FlurryOn flurry = window.AddComponent<FlurryOn>();
        flurry.onEnable = true;
        flurry.onDisable = true;
        flurry.NameOpen = "Rate Open";
        flurry.NameClose = "Rate Close";
        flurry.NamePress = "Rate Press";
        flurry.Two = "Rate Window";
    }

    /// <summary>
    /// Sets the parent before localPosition, so x and y are relative to the parent; with no parent
    /// they are world coordinates.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        // The parent setter keeps the world position, which is the origin for a new object; the
        // next line then replaces it.
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static GameObject Hidden(string name)
    {
        GameObject window = Make(name);
        window.SetActive(false);
        return window;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A tagged collider with a kinematic body, as the bots' and the archer's parts have.
    /// </summary>
    static GameObject Part(string name, GameObject parent, string tag, float x, float y)
    {
        GameObject part = Make(name, parent, x, y);
        part.tag = tag;
        part.AddComponent<Rigidbody2D>().isKinematic = true;
        part.AddComponent<BoxCollider2D>();
        return part;
    }

    static GameObject Arrow(string name, bool fire = false, bool bomb = false, bool magic = false)
    {
        GameObject arrow = Make(name);
        ArrowController controller = arrow.AddComponent<ArrowController>();
        // Transft is fixed at 0.3 on x, the same offset as the archer's ArrowPlace from its hand.
        controller.Transft = new Vector3(0.3f, 0, 0);
        controller.isFireArrow = fire;
        controller.isBombArrow = bomb;
        controller.isMagicArrow = magic;
        arrow.AddComponent<Rigidbody2D>().isKinematic = true;
        arrow.AddComponent<BoxCollider2D>();
        // Host.Prefab returns the object it was given, so the caller gets the prefab itself.
        return Host.Prefab(arrow);
    }

    static GameObject Bot(string name, string helm, GameObject[] arrows)
    {
        GameObject bot = Make(name);
        BotController controller = bot.AddComponent<BotController>();
        // Head is bodys[0] and Body is bodys[1]; a helm is a child of the head 0.2 above it, 0.7
        // above the bot.
        GameObject head = Part("Head", bot, "Head", 0, 0.5f);
        controller.bodys = new[] { head, Part("Body", bot, "Body", 0, 0) };
        if (helm != null)
        {
            Part(helm, head, helm, 0, 0.2f);
        }
        controller.bow = Make("Bow", bot, -0.2f, 0).transform;
        controller.transformBeforeShoot = Make("BeforeShoot", bot, 0.1f, 0).transform;
        controller.transformAfterShoot = Make("AfterShoot", bot, -0.1f, 0).transform;
        controller.hand = Make("Hand", bot, -0.1f, 0);
        // Mirrors the archer: the hand is at -0.1 and ArrowPlace at -0.3 from the hand, so it sits
        // 0.4 behind the bot.
        controller.arrowPlace = Make("ArrowPlace", controller.hand, -0.3f, 0).transform;
        controller.arrowGameObject = arrows;
        return Host.Prefab(bot);
    }

    static GameObject WalkBot(string name, bool zombie)
    {
        GameObject bot = Make(name);
        WalkBotController controller = bot.AddComponent<WalkBotController>();
        controller.zombi = zombie;
        controller.anim = bot.AddComponent<Animator>();
        // The collider sits on the walking bot's root, next to the tagged head and body parts; the
        // root itself has no body, so Play's Touch can pick it as the moving side.
        bot.AddComponent<BoxCollider2D>();
        Part("Head", bot, "HeadWalkBot", 0, 0.5f);
        Part("Body", bot, "BodyWalkBot", 0, 0);
        return Host.Prefab(bot);
    }
}
