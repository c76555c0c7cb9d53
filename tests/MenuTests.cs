/*
 * Tests for the menu opened from the game. Each test first rebuilds the game through Scenes.Menu
 * or Scenes.Game, which clear saved progress and the policy address. It then plays click, key and
 * wait commands and checks the printed url and event lines, the saved values and the objects'
 * state. Because engine state is shared across tests, each test resets it before its checks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ThePolicyButtonOpensTheSdksAddressOrElseTheCompanysOwn()
    {
        Scenes.Menu();
        Assert.Contains("[url] http://studio11.example/privacy-policy", Scenes.Commands("click Policy OpenPolicy"));
        GBNHZinit.privacyPolicyUrl = "http://a.b";
        Assert.Contains("[url] http://a.b\n", Scenes.Commands("click Policy OpenPolicy"));
        GBNHZinit.privacyPolicyUrl = "http://ab";
        Assert.Contains("[url] http://studio11.example/privacy-policy", Scenes.Commands("click Policy OpenPolicy"));
    }

    [Fact]
    public void TheStoreAndMoreGamesButtonsOpenTheirPages()
    {
        Scenes.Menu();
        Assert.Contains("[url] market://details?id=com.lanridor.archery", Scenes.Commands("click Store OpenGameURL"));
        Assert.Contains("[event] Tap More Games MM\n[url] https://play.google.com/store/apps/developer?id=Studio11\n", Scenes.Commands("click MoreGames OpenGameURL"));
        Scenes.Menu("Valno Nix ");
        Assert.Contains("[url] http://www.amazon.com/gp/mas/dl/android?p=com.lanridor.archery", Scenes.Commands("click Store OpenGameURL"));
    }

    [Fact]
    public void TheYouTubeButtonSendsItsEventThenOpensTheChannel()
    {
        Scenes.Menu();
        Assert.StartsWith("[event] Tap YouTube MM\n[url] https://www.youtube.com/channel/", Scenes.Commands("click YouTube OpenUrlYouTube"));
    }

    [Fact]
    public void RatingLightsTheStarsAndOpensAMailOrTheStore()
    {
        Scenes.Menu();
        // Opening the window and rating 3 is expected to light the first three stars and open a
        // mail, while rating 4 opens the store page.
        string printed = Scenes.Commands("click Rate SetActive 1", "click Rate RateAsButton 3");
        Assert.Contains("[url] mailto:studio11@mail.example?subject=Archery&body=I rate this game at 3", printed);
        Assert.Contains("Rate: StarOn1=*, StarOn2=*, StarOn3=*, StarOff4=-, StarOff5=-", printed);
        Assert.Contains("[url] market://details?id=com.lanridor.archery", Scenes.Commands("click Rate RateAsButton 4"));
        // Closing and reopening the window is expected to turn all five stars off again.
        printed = Scenes.Commands("click Rate SetActive 0", "click Rate SetActive 1");
        Assert.Contains("Rate: StarOff1=-, StarOff2=-, StarOff3=-, StarOff4=-, StarOff5=-", printed);

        Scenes.Menu("ValnoNix");
        Assert.Contains("[url] http://www.amazon.com/gp/mas/dl/android?p=com.lanridor.archery", Scenes.Commands("click Rate RateAsButton 2"));
    }

    [Fact]
    public void AWindowSendsItsEventsOnShowHideAndPress()
    {
        Scenes.Menu();
        Assert.Contains("[event] Rate Open", Scenes.Commands("click Rate SetActive 1"));
        Assert.Contains("[event] Rate Press", Scenes.Commands("click Rate OnPress"));
        Assert.Contains("[event] Rate: Rate Window", Scenes.Commands("click Rate OnPressTwo"));
        Assert.Contains("[event] Rate Close", Scenes.Commands("click Rate SetActive 0"));

        // Clearing both flags on the window's component is expected to stop its open and close
        // events.
        FlurryOn flurry = Host.objects.First(g => g.name == "Rate").GetComponent<FlurryOn>();
        flurry.onEnable = false;
        flurry.onDisable = false;
        Assert.DoesNotContain("[event]", Scenes.Commands("click Rate SetActive 1", "click Rate SetActive 0"));
    }

    [Fact]
    public void TheHiddenButtonShowsAfterFivePressesEachWithAnotherId()
    {
        Scenes.Menu();
        // Six presses with id 2 repeated are expected not to show the button, yet one more press
        // with id 1 is.
        string printed = Scenes.Commands("click Cheats PressButton 1", "click Cheats PressButton 2", "click Cheats PressButton 2",
            "click Cheats PressButton 3", "click Cheats PressButton 4", "click Cheats PressButton 5");
        Assert.DoesNotContain("CheatButton", printed);
        Assert.Contains("CheatButton=cheats", Scenes.Commands("click Cheats PressButton 1"));
    }

    [Fact]
    public void LoadParametrsStaysAloneAddsMoneyAndClearsTheProgress()
    {
        Scenes.Game();
        PlayerPrefs.SetInt("money", 5);
        // The saved 5 plus the added amount gives 10005, so AdMoney is expected to add 10000.
        Scenes.Commands("click GameController btnMenu", "click LoadParametrs AdMoney");
        Assert.Equal(10005, PlayerPrefs.GetInt("money", 0));
        // Reloading the game scene and running one 0.02 s frame checks that the new controller
        // reads the saved money.
        SceneManager.LoadScene(1);
        Host.Frame(0.02f);
        Assert.Equal(10005, GameController.Instance.money);

        PlayerPrefs.SetInt("countArrows1", 3);
        Scenes.Commands("click GameController btnMenu", "click LoadParametrs Cleare");
        Assert.Equal(0, PlayerPrefs.GetInt("countArrows1", 0));
        Assert.Equal(0, MenuManager.Instance.money);
        // After the scene reloads, only one LoadParametrs is expected to remain, and it is the
        // object found by that name.
        Assert.Single(Host.objects, g => g.GetComponent<LoadParametrs>() != null);
        Assert.Same(LoadParametrs.Instance.gameObject, GameObject.Find("LoadParametrs"));
    }

    [Fact]
    public void TheLoadingTextMovesOnEveryDeltaWhileTimeIsStopped()
    {
        Scenes.Game();
        // Pausing sets the time scale to 0, so the text must advance on frame deltas rather than
        // scaled time; after another 1.6 s it is expected to read "Loading" again.
        Scenes.Commands("click GameController EnterPause", "click GameController btnMenu");
        Text text = GameObject.Find("Loading").GetComponent<Text>();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Loading", text.text);
        Scenes.Commands("wait 0.5");
        Assert.Equal("Loading.", text.text);
        Scenes.Commands("wait 1.6");
        Assert.Equal("Loading", text.text);
    }

    [Fact]
    public void TheResizerMovesItsButtonsByTheScreensAspectOnOpenAndOnKeyU()
    {
        Scenes.Menu();
        Transform policy = GameObject.Find("Policy").transform;
        Assert.Equal(-4f, policy.position.x, 4);
        // Changing to a 1024 by 768 screen alone is expected to leave the button at -4 until key U
        // makes the resizer recompute, which moves it to -3.
        Host.screenWidth = 1024;
        Host.screenHeight = 768;
        Scenes.Commands("wait 0.02");
        Assert.Equal(-4f, policy.position.x, 4);
        Scenes.Commands("key U");
        Assert.Equal(-3f, policy.position.x, 4);
    }
}
