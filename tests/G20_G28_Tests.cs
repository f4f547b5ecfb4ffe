// G20–G28 through the host: paws store and billing, free coins and friend codes, server sync, ranking, options,
// ads, sign-in, the gravestone of a dead pet and the texts' language. The stand-ins print what they are asked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FrozenFramework.Patterns;
using Host;
using UnityEngine;
using Xunit;
using static TestGame;

public class G20_G28_Tests : IDisposable
{
    private const string Buy = "PopupPaws/pm_Coins/BuyCoins/ps_Panel/sl_Scroll/Mover/li_", Options = "pm_Right/p_Options/";

    private readonly string _prefs = Directory.CreateTempSubdirectory("md5-g20-").FullName;
    private readonly string _friend = Directory.CreateTempSubdirectory("md5-g20-").FullName;
    private readonly string _server = Directory.CreateTempSubdirectory("md5-g20-").FullName;
    public void Dispose()
    {
        IAP.Paid = false;
        Array.ForEach(new[] { _prefs, _friend, _server }, d => Directory.Delete(d, true));
    }

    private static string Item(int i)
    {
        return "press PopupPaws/pm_Coins/FreeCoins/sl_Scroll/mover/FreeCoinsItem[" + i + "]/btn_Panel";
    }

    private static string Text(string path)
    {
        return HostProgram.Find(path).GetComponent<SpriteText>().Text;
    }

    /// <summary>Starts the program on these prefs and the shared server folder; returns what the lines printed.</summary>
    private string Start(string prefs, params string[] lines)
    {
        TestGame.Start(prefs, _server);
        return Output(() => Run(lines));
    }

    private static readonly string[] AdoptRex = TestGame.Adopt("Pug", "Rex").Prepend("wait 0.2").Append("wait 1").ToArray();

    [Fact]
    public void G20_PawsPopupListsThePackagesAndBillingAnswersUnpaid()
    {
        string output = Start(_prefs, "wait 1", "press HUD/btn_MorePaws", "wait 1", "press " + Buy + "2/ps_Panel", "wait 1");
        Assert.Equal(new[] { "1000", "4000", "7000", "15000", "50000" }, Enumerable.Range(0, 5).Select(i => Text(Buy + i + "/ps_Panel/lbl_Qty")));
        Assert.Contains("coinspackage2: not paid", output);
        Assert.Equal(0, GameLogic.Instance.Paws);
        Assert.Equal(0, FrozenPlayerPrefs.GetInt("HasNoAds", 0));
    }

    [Fact]
    public void G21_OffersFollowOnceAndShortCodeRefused()
    {
        string output = Start(_prefs, "wait 1", "press HUD/btn_MorePaws", "press PopupPaws/tab_FreeCoins", "wait 1", Item(0), Item(1), Item(2), "wait 1", Item(1),
            Item(3), "answer abc");
        Assert.Contains("[Tapjoy] offers", output);
        Assert.Contains("[Tapjoy] full-screen ad", output);
        Assert.Single(output.Split("[Twitter] follow").Skip(1));
        Assert.Contains("[Alert] Invalid code", output);
        Assert.Equal(Constants.FollowPrize, GameLogic.Instance.Paws);
    }

    /// <summary>
    /// A gets its share code from the server; B refuses an unknown code, takes A's once and sends its coins;
    /// A receives them with a toast.
    /// </summary>
    [Fact]
    public void G21_G22_FriendCodeOfAnotherPlayerPaysOnceAndItsCoinsReachThatPlayer()
    {
        Start(_prefs, "wait 65", "press HUD/btn_MorePaws", "press PopupPaws/tab_FreeCoins", "wait 1");
        string code = GameLogic.Instance.Player.MyCode;
        Assert.Matches("^[A-Z0-9]{6}$", code);
        Assert.Contains(code, Text("PopupPaws/pm_Coins/FreeCoins/sl_Scroll/mover/FreeCoinsItem[3]/lbl_Title"));
        Run("pause");
        string output = Start(_friend, "wait 1", "press HUD/btn_MorePaws", "press PopupPaws/tab_FreeCoins", "wait 1", Item(3), "answer NOSUCH", Item(3),
            "answer " + code.ToLower(), Item(3), "answer " + code, "wait 1");
        Assert.Contains("[Alert] Invalid code", output);
        Assert.Equal(Constants.ShareCodePrize, GameLogic.Instance.Paws);
        Assert.Equal(code, GameLogic.Instance.Player.FriendCode);
        Run("wait 65", "pause");
        Assert.Equal(0, GameLogic.Instance.Player.CoinsToSend);
        output = Start(_prefs, "wait 130");
        Assert.Contains("[Toast] You received " + Constants.ShareCodePrize + " coins from", output);
        Assert.Equal(Constants.ShareCodePrize, GameLogic.Instance.Paws);
    }

    /// <summary>A one-letter name keeps the prompt; each period's ranking is fetched once and then served from the cache.</summary>
    [Fact]
    public void G23_RankingAsksForANameAndCachesEachPeriod()
    {
        const string field = "type PopupText/ps_Panel/tf_Text ", ok = "press PopupText/ps_Panel/btn_Ok";
        Start(_prefs, "wait 1", "press pm_Right/p_Pets/btn_Options", "press " + Options + "btn_Ranking", "wait 1", field + "A", ok, "wait 1");
        Assert.True(HostProgram.Find("PopupText").activeSelf);
        Assert.Null(GameLogic.Instance.Player.PlayerName);
        Run(field + "Bo", ok, "wait 3", "press Ranking/btn_Close", "wait 65", "press " + Options + "btn_Ranking", "wait 3");
        Assert.Equal("", Text("Ranking/Self/lbl_Name"));
        Run("press Ranking/tab_Weekly", "wait 2");
        Assert.Equal("Bo", Text("Ranking/Self/lbl_Name"));
        Assert.Equal("Bo", Text("Ranking/sl_Scroll/mover/RankingItem/lbl_Name"));
    }

    [Fact]
    public void G24_OptionsMuteIsKeptCreditsRunAndCloseReturnsToPets()
    {
        string output = Start(_prefs, "wait 1", "press pm_Right/p_Pets/btn_Options", "press " + Options + "ps_Bg/stb_Mute", "press " + Options + "btn_Credits",
            "wait 1");
        Assert.Equal(0f, AudioListener.volume);
        string first = Text("Popup/Credits/lbl");
        Run("wait 3");
        Assert.NotEqual(first, Text("Popup/Credits/lbl"));
        output += Output(() => Run("press Popup/CenterButton", "wait 1", "press " + Options + "btn_Like", "press " + Options + "btn_MoreGames", "press " + Options + "btn_Close", "pause"));
        Assert.Contains("[WebView]", output);
        Assert.Contains("[Chartboost] more apps", output);
        Assert.Equal("p_Pets", HostProgram.Find("pm_Right").GetComponent<UIPanelManager>().CurrentPanel.name);
        Start(_prefs, "wait 1", "press btn_Continue", "wait 1", "press pm_Right/p_Pets/btn_Options", "wait 1");
        Assert.Equal("off", HostProgram.Find(Options + "ps_Bg/stb_Mute").GetComponent<UIStateToggleBtn>().StateName);
        Assert.Equal(0f, AudioListener.volume);
    }

    /// <summary>
    /// Rex and a food bowl (paid by the follow reward). Notifications off asks first: No turns the switch back on and
    /// the save schedules the hunger notification; Yes keeps it off and schedules none.
    /// </summary>
    [Fact]
    public void G24_NotificationsOffIsConfirmed()
    {
        const string toggle = "press " + Options + "ps_Bg/stb_Notification";
        Start(_prefs, AdoptRex.Concat(new[] { "press HUD/btn_MorePaws", "press PopupPaws/tab_FreeCoins", "wait 1", Item(1), "press PopupPaws/btn_Close", "wait 1",
            "press Menu/bn_Edit", "wait 1", "press pm_Left/p_Construct/sl_Scroll/li_FoodBasic/btn", "wait 1", "tap 450 200", "wait 1",
            "press pm_Right/p_Pets/btn_Options", toggle, "wait 1" }).ToArray());
        Assert.Equal("Notifications", Text("Popup/TitleLabel"));
        Run("press Popup/RightButton", "wait 1");
        Assert.Equal("on", HostProgram.Find(Options + "ps_Bg/stb_Notification").GetComponent<UIStateToggleBtn>().StateName);
        Assert.Contains("[Notification] Hunger", Output(() => Run("pause", "resume", "wait 1", toggle, "wait 1", "press Popup/LeftButton", "wait 1")));
        Assert.Equal(0, PlayerPrefs.GetInt("IsNotificationOn", 1));
        Assert.DoesNotContain("[Notification] Hunger", Output(() => Run("pause")));
    }

    /// <summary>Nothing bought: banner, then interstitials over time; a paid purchase (tests only) pays and ends them.</summary>
    [Fact]
    public void G25_AdsRunUntilSomethingIsBought()
    {
        string output = Start(_prefs, "wait 365");
        Assert.Contains("[AdMob] banner", output);
        Assert.Contains("[Chartboost] cache interstitial", output);
        Assert.Contains("[AdMob] interstitial", output);
        IAP.Paid = true;
        output = Start(_friend, "wait 1", "press HUD/btn_MorePaws", "wait 1", "press " + Buy + "0/ps_Panel", "wait 365");
        Assert.Equal(1000, GameLogic.Instance.Paws);
        Assert.Equal(1, FrozenPlayerPrefs.GetInt("HasNoAds", 0));
        Assert.DoesNotContain("interstitial", output);
    }

    /// <summary>
    /// Achievements signs the machine's account in; pressed again it shows what the service keeps. The second start signs in
    /// by itself: the account's name becomes the player's and the save submits the score.
    /// </summary>
    [Fact]
    public void G26_SignInShowsTheAchievementsKept_SecondStartSignsInByItself()
    {
        const string achievements = "press " + Options + "btn_Achievements";
        string output = Start(_prefs, AdoptRex.Concat(new[] { "press pm_Right/p_Pets/btn_Options", achievements, "wait 2", achievements, "pause" }).ToArray());
        Assert.Contains("[PlayGameServices] achievements of " + Environment.UserName + ": ACHIEVEMENT_ID_BUY_FIRST_PET unlocked", output);
        output = Start(_prefs, "press btn_Continue", "wait 65");
        Assert.Contains("[PlayGameServices] authenticate: signed in as " + Environment.UserName, output);
        Assert.Contains("[PlayGameServices] submit score", output);
        Assert.Equal((Environment.UserName, Environment.UserName), (GameLogic.Instance.Player.GoogleId, GameLogic.Instance.Player.PlayerName));
    }

    /// <summary>
    /// Rex's save is rewritten, as SaveGame writes it, with his vital force at 0 (an attribute set made while a pet lives,
    /// as attributes unlock by the pets' level); he comes back as a gravestone, which is removed for free.
    /// </summary>
    [Fact]
    public void G27_DeadPetComesBackAsItsGravestone()
    {
        Start(_prefs, AdoptRex);
        var attributes = new AttributeManager();
        attributes[AttributeType.VitalForce].Value = 0f;
        Run("pause");
        TestGame.RewriteSave(game =>
        {
            var rex = (PetMemento)game.PetsMementos.Single();
            var dead = new PetMemento(rex.Name, rex.PetType, attributes.CreateMemento(), rex.LevelMemento, rex.TrainMemento, rex.CellId);
            return new GameMemento(game.PlayerMemento, game.Paws, game.TotalPaws, game.GridMemento, (List<IMemento>)game.EOMementos,
                new List<IMemento> { dead }, game.TimeManagerMemento, game.MissionManagerMemento, game.FingerMemento);
        });
        Start(_prefs, "press btn_Continue", "wait 1");
        Assert.Empty(GameLogic.Instance.Pets);
        var gravestone = (GravestoneEO)UnityEngine.Object.FindObjectOfType(typeof(GravestoneEO));
        Assert.Equal("Rex", gravestone._lbl_Name.Text);
        Run(At("tap", gravestone.transform.position), "press pm_Left/p_Edit/sl_Scroll/li_Remove/btn_Panel", "wait 2");
        Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(GravestoneEO)));
        Assert.Equal(0, GameLogic.Instance.Paws);
    }

    /// <summary>German asked, only English written: every text and the AutoSetString labels read English.</summary>
    [Fact]
    public void G28_OtherSystemLanguageFallsBackToEnglish()
    {
        TestGame.Start(_prefs, _server, SystemLanguage.German);
        Run(AdoptRex.Append("press Menu/bn_Edit").Append("wait 1").ToArray());
        Assert.Equal(SystemLanguage.German, Strings.MyLanguage);
        Assert.Equal("Basic food bowl", Text("pm_Left/p_Construct/sl_Scroll/li_FoodBasic/btn/lbl"));
        Assert.Equal("OK", Strings.Get(StringsKeys.Button_Ok));
    }
}
