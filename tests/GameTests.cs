/*
 * Plays the game through the Scenes command helper and checks what follows. Each test builds a
 * game scene, sometimes seeded with saved values given as key and value pairs, then sends text
 * commands such as click, swipe, touch and wait. It then inspects objects, saved values and
 * printed lines. Small helpers fetch the current bot's controller, wait for a walk bot and pick an
 * arrow in the inventory. The tests cover spawning and aiming, shots and damage, hats and helmets,
 * windows and time scale, and progress kept across restarts, including a second run of the whole
 * program as its own process.
 */
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Reads currentBot at each call, so it follows the replacement bot spawned after a kill.
    /// </summary>
    static BotController Bot(GameController game) => game.currentBot.GetComponent<BotController>();

    /// <summary>
    /// Waits, with zombies on, until the spawn point's first walk bot comes, 10 to 29 seconds in.
    /// </summary>
    static WalkBotController Walker(GameController game)
    {
        game.isZomby = true;
        Scenes.Commands("wait 9.9");
        // The 9.9-second mark must still be empty, so a spawn that comes too early fails here
        // rather than passing.
        Assert.Null(Object.FindObjectOfType<WalkBotController>());
        // Stops at the first second in which a walk bot exists; after 20 misses the caller gets
        // whatever the final lookup returns.
        for (int second = 0; second < 20 && Object.FindObjectOfType<WalkBotController>() == null; second++)
        {
            Scenes.Commands("wait 1");
        }
        return Object.FindObjectOfType<WalkBotController>();
    }

    static void Choose(int arrow)
    {
        // The chooser is opened before the arrow is picked, in one command batch.
        Scenes.Commands("click GameController ChangeIsChoose", "click GameController ChooseArrow " + arrow);
    }

    [Fact]
    public void ARoundStartsWithTheSavedProgressAndABotAtAPointOfTheLocation()
    {
        // The prefs are written after the first scene exists, so only the Restart click reads them
        // back into the window and the arrow-count text.
        Scenes.Game();
        PlayerPrefs.SetInt("money", 120);
        PlayerPrefs.SetInt("countArrows1", 5);
        string screen = Scenes.Commands("click GameController Restart");
        GameController game = GameController.Instance;

        Assert.Contains("WindowGame: Money=120, Kills=kill: 0, SwipeButton=ready", screen);
        Assert.Equal("5", game.textArrowCount[1].text);
        Assert.NotNull(game.objectFon.GetComponent<SpriteRenderer>().sprite);
        Assert.True(game.Location[game.currentLocation].activeInHierarchy);
        Assert.Equal("Arrow(Clone)", game.arrowGameObj.name);
        Assert.Same(game.handArcher.transform, game.arrowGameObj.transform.parent);
        // Picks the point list and the chosen index for the current location; the bot must stand
        // exactly on that point.
        GameObject[] points = new[] { game.positions1, game.positions2, game.positions3 }[game.currentLocation];
        int point = new[] { game.numPosition1, game.numPosition2, game.numPosition3 }[game.currentLocation];
        Assert.Equal(points[point].transform.position, game.currentBot.transform.position);
        Assert.Contains(game.currentBot.name, new[] { "Bot(Clone)", "BotLight(Clone)" });
    }

    [Fact]
    public void EachSpawnPointGivesItsBotItsAimingCoefficients()
    {
        GameController game = Scenes.Game();
        // Expected coefX, coefY, coefYY and tor for each location and spawn point; location 2 uses
        // one row for all four points.
        float[][][] table =
        {
            new[] { new[] { -40f, -20, 500, 150 }, new[] { -40f, -50, 350, 150 }, new[] { -60f, -40, 400, 150 } },
            new[] { new[] { -40f, -45, 900, 125 }, new[] { -50f, -70, 500, 150 }, new[] { -40f, -20, 500, 150 }, new[] { -50f, -70, 500, 150 } },
            Enumerable.Repeat(new[] { -50f, -70, 500, 150 }, 4).ToArray()
        };
        // Cycling currentLocation through 0, 1 and 2 gives each location 40 spawns, each checked
        // against the row of the point it chose.
        for (int i = 0; i < 120; i++)
        {
            game.currentLocation = i % 3;
            game.CreateNewBot();
            int point = new[] { game.numPosition1, game.numPosition2, game.numPosition3 }[game.currentLocation];
            BotController bot = Bot(game);
            Assert.Equal(table[game.currentLocation][point], new[] { bot.coefX, bot.coefY, bot.coefYY, bot.tor });
            // Only point 0 of location 1 makes an upward-shooting bot.
            Assert.Equal(game.currentLocation == 1 && point == 0, bot.isUpShoot);
        }
    }

    [Fact]
    public void ASwipeReleasesTheArrowWithItsPushAndSpendsIt()
    {
        GameController game = Scenes.Game();
        GameObject arrow = game.arrowGameObj;
        // Expected push for dx -150, dy -400: force.x 300, torque -120, and force.y 10 plus
        // currentRotation times 150, so a rotation of 0.2 gives 40.
        Scenes.Commands("swipe -150 -400");
        Rigidbody2D body = arrow.GetComponent<Rigidbody2D>();

        Assert.False(body.isKinematic);
        Assert.Null(arrow.transform.parent);
        Assert.Equal(300, body.force.x);
        Assert.Equal(-120, body.torque);
        Assert.True(game.currentRotation > 0);
        Assert.Equal(10 + game.currentRotation * 150, body.force.y, 3);
        // One default arrow is spent, and the hidden swipe button turns a second swipe into a
        // printed refusal.
        Assert.Equal(99998, game.countArrows[0]);
        Assert.False(game.btnSwipe.activeInHierarchy);
        Assert.Contains("the swipe button is not shown", Scenes.Commands("swipe -150 0"));
    }

    [Fact]
    public void TheSwipeDrawsTheHandAndTiltsTheBowWithinTheClamp()
    {
        GameController game = Scenes.Game();
        // A press frame, a release frame, then a cursor moved to x 500; once the swipe is switched
        // on, the next frame must still give sumDx 0.
        Host.mouseDown = true;
        Host.Frame(0.02f);
        Host.mouseUp = true;
        Host.Frame(0.02f);
        Host.mousePosition = new Vector3(500, 0, 0);
        SimpleSwipe.Instance.SetOnOff(true);
        Host.Frame(0.02f);
        Assert.Equal(0, SimpleSwipe.Instance.sumDx);

        // The drag totals are set directly: the hand should sit at local x -0.05 and the bow's
        // rotation z component between 0.3 and 0.35.
        SimpleSwipe.Instance.sumDx = -1500;
        SimpleSwipe.Instance.sumDy = -5000;
        Host.Frame(0.02f);
        Assert.Equal(-0.05f, game.handArcher.transform.localPosition.x, 4);
        Assert.InRange(game.Bow.transform.rotation.z, 0.3f, 0.35f);

        // A large drag must hit the limits: the hand snaps to transformAfterStrike and the z
        // component stays between -0.25 and -0.2.
        SimpleSwipe.Instance.sumDy = 10000;
        Host.Frame(0.02f);
        Assert.Equal(game.transformAfterStrike.position, game.handArcher.transform.position);
        Assert.InRange(game.Bow.transform.rotation.z, -0.25f, -0.2f);
    }

    [Fact]
    public void ShotsSpendTwoWithTheDoubleShotHatAndFallBackToArrowZero()
    {
        // Saved hat3 unlocks inventory hat 2; one shot with it takes the three type-1 arrows down
        // to 1 and releases the clone arrow too.
        GameController game = Scenes.Game(("countArrows1", 3), ("hat3", 1));
        Choose(1);
        Scenes.Commands("click GameController ChooseHat 2");
        GameObject clone = game.clonArrow;
        Scenes.Commands("swipe -150 0");
        Assert.Equal(1, game.countArrows[1]);
        Assert.False(clone.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Null(clone.transform.parent);

        BotController bot = Bot(game);
        // With one arrow left, the next commands must print no error; the head hit leaves the bot
        // at 0 HP, and type 1 runs out, so numArrow falls back to 0.
        Assert.DoesNotContain("[error]", Scenes.Commands("touch Arrow Head", "touch Arrow Target", "swipe -150 0"));
        Assert.Equal(0, bot.HP);
        Assert.Equal(0, game.countArrows[1]);
        Assert.Equal(0, game.numArrow);
    }

    [Fact]
    public void APlayersArrowCostsABotTwoOnTheHeadAndOneOnTheBodyAndLoadsTheNext()
    {
        GameController game = Scenes.Game();
        BotController bot = Bot(game);
        GameObject arrow = game.arrowGameObj;
        // A body hit costs the bot 1 HP and destroys the arrow, and a fresh Arrow(Clone) is
        // loaded; a head hit then takes it from 1 to -1.
        Scenes.Commands("swipe -150 0", "touch Arrow Body");
        Assert.Equal(1, bot.HP);
        Assert.True(arrow == null);
        Assert.Equal("Arrow(Clone)", game.arrowGameObj.name);
        Assert.True(game.btnSwipe.activeInHierarchy);

        Scenes.Commands("swipe -150 0", "touch Arrow Head");
        Assert.Equal(-1, bot.HP);
    }

    [Fact]
    public void AMagicArrowFliesOnAndATargetStopsAnArrow()
    {
        GameController game = Scenes.Game(("countArrows3", 2));
        BotController bot = Bot(game);
        Choose(3);
        GameObject magic = game.arrowGameObj;
        // A head hit plays the magic sound and drops the bot to 0, yet the same arrow stays
        // current and Dynamic; only the target touch destroys it and loads the next magic arrow.
        string printed = Scenes.Commands("swipe -150 0", "touch Arrow Head");
        Assert.Contains("[sound] SoundMagic", printed);
        Assert.Equal(0, bot.HP);
        Assert.Same(magic, game.arrowGameObj);
        Assert.Equal(RigidbodyType2D.Dynamic, magic.GetComponent<Rigidbody2D>().bodyType);

        Scenes.Commands("touch Arrow Target");
        Assert.True(magic == null);
        Assert.Equal("ArrowMagic(Clone)", game.arrowGameObj.name);
    }

    [Fact]
    public void FireAndBombArrowsLeaveFireOrAnExplosion()
    {
        // One fire and one bomb arrow are saved so that Choose can take each in turn.
        Scenes.Game(("countArrows1", 1), ("countArrows2", 1));
        Choose(1);
        Scenes.Commands("swipe -150 0", "touch Arrow Body");
        Assert.NotNull(GameObject.Find("Fire(Clone)"));
        Choose(2);
        Assert.Contains("[sound] SoundExplosion", Scenes.Commands("swipe -150 0", "touch Arrow Body"));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
    }

    [Fact]
    public void BotHelmetsAreKnockedOffOrBlockUnlessARamboHatIsOn()
    {
        // Saved hat5 and hat3 unlock inventory hats 4 and 2; the extra bots at x 5 and 6 supply a
        // light helm and a full helm to hit.
        GameController game = Scenes.Game(("hat5", 1), ("hat3", 1));
        Object.Instantiate(game.allTypesBots[1], new Vector3(5, 0, 0), Quaternion.identity);
        Object.Instantiate(game.allTypesBots[2], new Vector3(6, 0, 0), Quaternion.identity);
        // The newest object tagged BotLightHelm belongs to the bot just placed.
        GameObject helm = Host.objects.Last(g => g.CompareTag("BotLightHelm"));
        Scenes.Commands("swipe -150 0", "touch Arrow BotLightHelm");
        // A knocked-off light helm is retagged Null and falls free, and the arrow is spent, so the
        // swipe button returns.
        Assert.Equal("Null", helm.tag);
        Assert.False(helm.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(game.btnSwipe.activeInHierarchy);

        GameObject arrow = game.arrowGameObj;
        // A full helm blocks: the arrow is destroyed and the next one is loaded.
        Scenes.Commands("swipe -150 0", "touch Arrow BotFullHelm");
        Assert.True(arrow == null);
        Assert.True(game.btnSwipe.activeInHierarchy);

        // With hat 4 the full helm no longer stops the arrow, so the button stays hidden; hat 2
        // does the same on a fresh light helm and, after a target touch, on a full helm.
        Scenes.Commands("click GameController ChooseHat 4", "swipe -150 0", "touch Arrow BotFullHelm");
        Assert.False(game.btnSwipe.activeInHierarchy);

        Object.Instantiate(game.allTypesBots[1], new Vector3(5, 0, 0), Quaternion.identity);
        Scenes.Commands("click GameController ChooseHat 2", "swipe -150 0", "touch Arrow BotLightHelm");
        Assert.False(game.btnSwipe.activeInHierarchy);
        Scenes.Commands("touch Arrow Target", "swipe -150 0", "touch Arrow BotFullHelm");
        Assert.False(game.btnSwipe.activeInHierarchy);
    }

    [Fact]
    public void BotsShootEveryTwoSecondsAndDieOnceWithAReplacement()
    {
        GameController game = Scenes.Game();
        BotController bot = Bot(game);
        // A short frame lets the bot load; by 2.1 seconds it must have fired that arrow as an
        // enemy arrow, with force.x between 10 times coefX and 10 times coefY and torque tor, and
        // loaded another.
        Scenes.Commands("wait 0.02");
        GameObject arrow = bot.currentArrow;
        Scenes.Commands("wait 2.1");
        Rigidbody2D body = arrow.GetComponent<Rigidbody2D>();
        Assert.False(body.isKinematic);
        Assert.True(arrow.GetComponent<ArrowController>().isEnemyArrow);
        Assert.InRange(body.force.x, System.Math.Min(bot.coefX, bot.coefY) * 10, System.Math.Max(bot.coefX, bot.coefY) * 10);
        Assert.Equal(bot.tor, body.torque);
        Assert.NotSame(arrow, bot.currentArrow);

        Scenes.Commands("wait 1.5");
        arrow = bot.currentArrow;
        // The bot is killed mid-cycle; in the next 0.5 seconds its loaded arrow must stay current
        // and kinematic.
        bot.HP = 0;
        string printed = Scenes.Commands("wait 0.5");
        Assert.Same(arrow, bot.currentArrow);
        Assert.True(arrow.GetComponent<Rigidbody2D>().isKinematic);
        // One death sound, every body part retagged Null and loose, one kill, and the corpse still
        // current.
        Assert.Equal(1, Scenes.Count(printed, "[sound] SoundDeath") + Scenes.Count(printed, "[sound] SoundDeath1"));
        Assert.All(bot.bodys, part => Assert.Equal("Null", part.tag));
        Assert.All(bot.bodys, part => Assert.False(part.GetComponent<Rigidbody2D>().isKinematic));
        Assert.Equal(1, game.countKills);
        Assert.Same(bot, Bot(game));

        // Within 0.6 more seconds the corpse is destroyed and a new bot spawns, while countKills
        // stays 1.
        Scenes.Commands("wait 0.6");
        Assert.True(bot == null);
        Assert.NotNull(Bot(game));
        Assert.Equal(1, game.countKills);
    }

    [Fact]
    public void TheKillCountSetsTheBotPoolTheSecondBotAndTheZombies()
    {
        GameController game = Scenes.Game();
        // Spawns 60 bots at a given kill count and returns their distinct names in sorted order;
        // BotFull joins the pool from 4 kills.
        string[] Types(int kills) => Enumerable.Range(0, 60).Select(i =>
        {
            game.countKills = kills;
            game.CreateNewBot();
            return game.currentBot.name;
        }).Distinct().OrderBy(n => n).ToArray();
        Assert.Equal(new[] { "Bot(Clone)", "BotLight(Clone)" }, Types(3));
        Assert.Equal(new[] { "Bot(Clone)", "BotFull(Clone)", "BotLight(Clone)" }, Types(4));

        // isTwoBots must follow countKills % 5 == 0: true at 10, 15 and 20, false at 9 and 11.
        foreach (int kills in new[] { 9, 10, 11, 15, 20 })
        {
            game.countKills = kills;
            game.CreateNewBot();
            Assert.Equal(kills % 5 == 0, game.isTwoBots);
        }
        // The last spawn used 20 kills, so the second bot exists, is flagged isSecondBot and
        // stands on the location's spawnTwoBot point.
        Assert.True(game.currentBot1.GetComponent<BotController>().isSecondBot);
        Assert.Equal(game.spawnTwoBot[game.currentLocation].transform.position, game.currentBot1.transform.position);

        foreach ((int kills, bool zombies) in new[] { (4, false), (5, true), (12, false), (13, true) })
        {
            // isZomby is cleared before each spawn, so only that spawn can switch it on: on at 5
            // and 13 kills, off at 4 and 12.
            game.isZomby = false;
            game.countKills = kills;
            game.CreateNewBot();
            Assert.Equal(zombies, game.isZomby);
        }
    }

    [Fact]
    public void EnemyArrowsHurtThePlayer()
    {
        GameController game = Scenes.Game();
        // Waiting 2.1 seconds lets the bot fire; one enemy arrow on the body leaves the player at
        // 1 HP.
        Scenes.Commands("wait 2.1", "touch EnemyArrow PlayerBody");
        Assert.Equal(1, game.hpArchery);
    }

    [Fact]
    public void EnemyArrowsOnTheHeadOnHelmsAndMagicOnes()
    {
        // Saved firstHat 2 gives two light helms and hat2 unlocks inventory hat 1; from 3 HP a
        // head hit leaves 1.
        GameController game = Scenes.Game(("firstHat", 2), ("hat2", 1));
        game.hpArchery = 3;
        Scenes.Commands("wait 2.1", "touch EnemyArrow PlayerHead");
        Assert.Equal(1, game.hpArchery);

        game.hpArchery = 2;
        // Each 2-second wait covers one bot shot; the light helm takes the hit, uses up one of the
        // two and falls loose.
        Scenes.Commands("click GameController ChooseHat 0", "wait 2", "touch EnemyArrow LightHelm");
        Assert.Equal(1, game.countFirstHat);
        Assert.False(game.currentLightHelm.GetComponent<Rigidbody2D>().isKinematic);
        // The full helm stops the arrow before the head touch, so HP stays at 2.
        Scenes.Commands("click GameController ChooseHat 1", "wait 2", "touch EnemyArrow FullHelm", "touch EnemyArrow PlayerHead");
        Assert.Equal(2, game.hpArchery);

        game.countKills = 20;
        // Waits through up to 100 shots until the bot loads a magic arrow, which then passes the
        // full helm and takes HP from 2 to 1.
        for (int shots = 0; shots < 100 && Bot(game).currentArrow.name != "EnemyArrowMagic(Clone)"; shots++)
        {
            Scenes.Commands("wait 2");
        }
        Scenes.Commands("wait 2", "touch EnemyArrow FullHelm", "touch EnemyArrow PlayerHead");
        Assert.Equal(1, game.hpArchery);
    }

    [Fact]
    public void LosingPaysTheScoreStopsTimeAndShowsTheLoseWindowOnce()
    {
        // With 4 kills and 5 money, losing must show a score of 10 and pay it in, giving 15 on
        // screen and in the saved money.
        GameController game = Scenes.Game();
        game.countKills = 4;
        game.money = 5;
        game.hpArchery = 0;
        string printed = Scenes.Commands("wait 0.1");
        Assert.Contains("WindowLose: Scores=Scores: 10, Kills=Kill: 4, Money=15", printed);
        Assert.Equal(1, Scenes.Count(printed, "[ad] lose"));
        Assert.Equal(15, PlayerPrefs.GetInt("money", 0));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseAndInventoryOpenAndClose()
    {
        Scenes.Game();
        // Pause shows an ad and its own window instead of the game window, and it stops time until
        // ExitPause.
        string printed = Scenes.Commands("click GameController EnterPause");
        Assert.Contains("[ad] pause", printed);
        Assert.Contains("WindowPause: Money=0", printed);
        Assert.DoesNotContain("WindowGame", printed);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("WindowGame", Scenes.Commands("click GameController ExitPause"));
        Assert.Equal(1, Time.timeScale);

        Assert.Contains("WindowInventory: FirstHelm=0 (off), HatButton0=hat (off),", Scenes.Commands("click GameController EnterInventory"));
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("WindowInventory", Scenes.Commands("click GameController ExitInventory"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void InventoryChoosesArrowsAndHats()
    {
        // Saved keys unlock one light helm, three fire arrows and inventory hats 7, 3 and 8.
        GameController game = Scenes.Game(("firstHat", 1), ("countArrows1", 3), ("hat8", 1), ("hat4", 1), ("hat9", 1));
        Choose(1);
        Assert.Equal("ArrowFire(Clone)", game.arrowGameObj.name);
        // Exactly one arrow hangs from the hand, so the old one was removed on switching.
        Assert.Single(Host.objects, g => g.GetComponent<ArrowController>() != null && g.transform.parent == game.handArcher.transform);

        // Hat 0 toggles: the first click puts on a LightHelm-tagged helm and clears the hat
        // sprite, the second destroys it.
        Scenes.Commands("click GameController ChooseHat 0");
        GameObject helm = game.currentLightHelm;
        Assert.Equal("LightHelm", helm.tag);
        Assert.Null(game.Hat.GetComponent<SpriteRenderer>().sprite);
        Assert.True(game.btnFirstHelm.interactable);
        Scenes.Commands("click GameController ChooseHat 0");
        Assert.True(helm == null);

        // Hat 7 shows its sprite tagged FullHelm, hat 3 marks the clone arrow isTranduil, and hat
        // 8 sets isRambo while clearing isTranduil and the tag.
        Scenes.Commands("click GameController ChooseHat 7");
        Assert.Equal("FullHelm", game.Hat.tag);
        Assert.Same(game.hatsOnPlayer[7], game.Hat.GetComponent<SpriteRenderer>().sprite);
        Scenes.Commands("click GameController ChooseHat 3");
        Assert.True(game.clonArrow.GetComponent<ArrowController>().isTranduil);
        Scenes.Commands("click GameController ChooseHat 8");
        Assert.True(game.isRambo);
        Assert.False(game.isTranduil);
        Assert.Equal("Untagged", game.Hat.tag);
        string inventory = Scenes.Commands("click GameController EnterInventory");
        Assert.Contains("Hat8=chosen", inventory);
        // Splitting on "=chosen" yields two parts only when exactly one hat is listed as chosen.
        Assert.Equal(2, inventory.Split("=chosen").Length);
        Scenes.Commands("click GameController ChooseHat 3", "click GameController ChooseHat 0");
        Assert.False(game.isTranduil);
        Assert.Equal("Untagged", game.Hat.tag);

        // With no light helms left, one frame must disable their button.
        game.countFirstHat = 0;
        Scenes.Commands("wait 0.02");
        Assert.False(game.btnFirstHelm.interactable);
    }

    [Fact]
    public void AClickOnAnInventoryButtonThatIsOffChangesNothing()
    {
        GameController game = Scenes.Game();
        GameObject arrow = game.arrowGameObj;
        // Nothing here is owned, so each of the three clicks prints the off-button message and
        // changes nothing.
        string printed = Scenes.Commands("click GameController ChooseArrow 1", "click GameController ChooseHat 0", "click GameController ChooseHat 8");
        Assert.Equal(3, printed.Split("the button is off").Length - 1);
        Assert.Same(arrow, game.arrowGameObj);
        Assert.True(game.currentLightHelm == null);
        Assert.False(game.isRambo);
    }

    [Fact]
    public void MenuAndRestartLoadTheirScenesAndTheAccessorsFindTheNewObjects()
    {
        GameController game = Scenes.Game();
        GameController restarted = GameController.Instance;
        // Restart destroys the old controller; the swipe must release the new scene's arrow,
        // through the new Instance.
        Scenes.Commands("click GameController Restart");
        Assert.True(game == null);
        GameObject arrow = GameController.Instance.arrowGameObj;
        Scenes.Commands("swipe -150 0");
        Assert.Null(arrow.transform.parent);

        string printed = Scenes.Commands("click GameController btnMenu");
        // Line endings are normalized; the click sound and then the loading menu window must come
        // first.
        Assert.StartsWith("[sound] SoundClick\nWindowMenu: Loading=Loading\n", printed.Replace("\r", ""));
        Assert.Null(Object.FindObjectOfType<GameController>());
    }

    [Fact]
    public void ProgressComesBackWhenTheProgramStartsAgain()
    {
        // Both runs use the same fresh temporary folder as working directory, so the second starts
        // from what the first left there.
        string folder = System.IO.Directory.CreateTempSubdirectory().FullName;
        string Start(string commands)
        {
            // Runs the test assembly's own program, writes the commands and closes standard input
            // so the program reaches end of input, then returns everything it printed.
            ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Layout).Assembly.Location)
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using Process program = Process.Start(start);
            program.StandardInput.Write(commands);
            program.StandardInput.Close();
            string printed = program.StandardOutput.ReadToEnd();
            program.WaitForExit();
            return printed;
        }
        // The first run kills one bot with a head shot, then takes an enemy head hit and loses;
        // the second, with no commands, must open with that 1 money.
        Assert.Contains("WindowLose: Scores=Scores: 1, Kills=Kill: 1, Money=1", Start("swipe -150 0\ntouch Arrow Head\nwait 3.5\ntouch EnemyArrow PlayerHead\n"));
        Assert.StartsWith("WindowGame: Money=1,", Start(""));
    }

    [Fact]
    public void SavedHatsHelmsArrowsAndTheAdTimerComeBack()
    {
        Scenes.Game();
        // Values saved after the scene starts are read by Restart: hat3 enables hat button 2, and
        // countArrows2 enables arrow button 2 beside button 0.
        PlayerPrefs.SetInt("hat3", 1);
        PlayerPrefs.SetInt("firstHat", 2);
        PlayerPrefs.SetInt("countArrows2", 4);
        PlayerPrefs.SetFloat("AdsTimer", 7.5f);
        Scenes.Commands("click GameController Restart");
        GameController game = GameController.Instance;
        Assert.Equal(new[] { false, false, true, false }, game.buttonHats.Take(4).Select(b => b.interactable));
        Assert.Equal(2, game.countFirstHat);
        Assert.Equal(new[] { true, false, true, false }, game.arrowsButtons.Select(b => b.interactable));
        Assert.Equal(7.5f, game.AdsTimer);

        // Losing must save the current AdsTimer, so 3 replaces the stored 7.5.
        game.AdsTimer = 3;
        game.hpArchery = 0;
        Scenes.Commands("wait 0.02");
        Assert.Equal(3, PlayerPrefs.GetFloat("AdsTimer", 0));
    }

    [Fact]
    public void FireBurnsWhileTouchingAndGoesAfterItsTime()
    {
        GameController game = Scenes.Game(("countArrows1", 1));
        BotController bot = Bot(game);
        Choose(1);
        // The fire arrow costs 1 and the fire touch 0.01, leaving 0.99; after the player touch the
        // bot is at 0.98 and the player has gone from 10 to 9.9.
        Scenes.Commands("swipe -150 0", "touch Arrow Body", "touch Fire Body");
        Assert.Equal(0.99f, bot.HP, 4);
        game.hpArchery = 10;
        Scenes.Commands("touch Fire PlayerBody");
        Assert.Equal(0.98f, bot.HP, 4);
        Assert.Equal(9.9f, game.hpArchery, 4);
        // The fire must be gone within 1.7 seconds.
        Scenes.Commands("wait 1.7");
        Assert.Null(GameObject.Find("Fire(Clone)"));
    }

    [Fact]
    public void NothingTouchesWhileTimeIsStopped()
    {
        GameController game = Scenes.Game(("countArrows1", 1));
        Choose(1);
        // The fire touch takes the player from 2 to 1.9, and a second of waiting in pause changes
        // nothing.
        Scenes.Commands("swipe -150 0", "touch Arrow Body", "touch Fire PlayerBody", "click GameController EnterPause", "wait 1");
        Assert.Equal(1.9f, game.hpArchery, 4);
        game.hpArchery = 0.1f;
        // Resumed with 0.1 HP, the player must lose within a second, with the lose ad shown once.
        Assert.Equal(1, Scenes.Count(Scenes.Commands("click GameController ExitPause", "wait 1"), "[ad] lose"));
    }

    [Fact]
    public void AnExplosionHitsOnceInItsFirstSecondAndGoesAtTwo()
    {
        GameController game = Scenes.Game(("countArrows2", 1));
        Choose(2);
        // The first explosion touch costs 1 HP; a head touch at one second costs nothing, and the
        // object is gone by two seconds.
        Scenes.Commands("swipe -150 0", "touch Arrow Body", "touch Explosion PlayerBody", "wait 0.5");
        Assert.Equal(1, game.hpArchery);
        Scenes.Commands("wait 0.5", "touch Explosion PlayerHead");
        Assert.Equal(1, game.hpArchery);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Scenes.Commands("wait 1");
        Assert.Null(GameObject.Find("Explosion(Clone)"));
    }

    [Fact]
    public void WalkBotsSpawnWalkAndDieOnce()
    {
        GameController game = Scenes.Game();
        WalkBotController walker = Walker(game);
        Assert.False(game.isNewZombie);
        float x = walker.transform.position.x;
        Scenes.Commands("wait 1");
        // The walker moves left 50/80 = 0.625 units in one second.
        Assert.Equal(x - 50f / 80, walker.transform.position.x, 3);

        // A second walker at (8, -1) is the target: body hit 2 to 1, then head hit to -1, while
        // the first keeps 2 HP.
        WalkBotController other = Object.Instantiate(Object.FindObjectOfType<SpawnPoint>().zomby[0], new Vector3(8, -1, 0), Quaternion.identity).GetComponent<WalkBotController>();
        Scenes.Commands("swipe -150 0", "touch Arrow BodyWalkBot");
        Assert.Equal(1, other.hp);
        string printed = Scenes.Commands("swipe -150 0", "touch Arrow HeadWalkBot", "wait 1");
        Assert.Equal(-1, other.hp);
        Assert.Equal(2, walker.hp);
        // One death sound, isNewZombie set, and the corpse removed within 2.1 seconds of the kill.
        Assert.Equal(1, Scenes.Count(printed, "[sound] SoundDeath1") + Scenes.Count(printed, "[sound] SoundDeathZombie"));
        Assert.True(game.isNewZombie);
        Scenes.Commands("wait 1.1");
        Assert.True(other == null);
    }

    [Fact]
    public void AWalkBotAtTheArcherKillsHim()
    {
        Walker(Scenes.Game());
        // Counted from the walker's arrival, 19.5 seconds bring the sword sound without a loss;
        // the lose window comes within 2 more.
        string printed = Scenes.Commands("wait 19.5");
        Assert.Contains("[sound] SoundSword", printed);
        Assert.DoesNotContain("WindowLose", printed);
        printed = Scenes.Commands("wait 2");
        Assert.Contains("WindowLose", printed);
    }

    [Fact]
    public void BloodGoesAfterItsTime()
    {
        Scenes.Game();
        Scenes.Commands("swipe -150 0", "touch Arrow Body");
        // Blood is parented to the hit Body part and lasts at least 0.9 seconds but not 1.1.
        GameObject blood = GameObject.Find("Blood(Clone)");
        Assert.Equal("Body", blood.transform.parent.name);
        Scenes.Commands("wait 0.9");
        Assert.True(blood != null);
        Scenes.Commands("wait 0.2");
        Assert.True(blood == null);
    }
}
