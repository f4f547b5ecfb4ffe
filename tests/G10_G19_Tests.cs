// G10-G19 through the host: pet life, cleaning and coins, attributes, offline time, gifts, training, petting,
// levels, missions and the tutorial pointer, played with the host's scenes and input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FrozenFramework.Patterns;
using Host;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// xUnit builds a new instance for each fact, so each fact gets its own prefs folder and a freshly
/// started game. Dispose deletes that folder with its save, so no fact sees another's save.
/// </summary>
public class G10_G19_Tests : IDisposable
{
    /// <summary>
    /// The "N" format gives 32 hex digits with no hyphens, so each folder name is unique.
    /// </summary>
    private readonly string _prefs = Path.Combine(Path.GetTempPath(), "md5-g10-" + Guid.NewGuid().ToString("N"));

    public G10_G19_Tests()
    {
        TestGame.Start(_prefs);
    }

    public void Dispose()
    {
        Directory.Delete(_prefs, true);
    }

    /// <summary>
    /// Reads the first pet in the game's list, so it can be used only after Adopt has run.
    /// </summary>
    private static Pet Rex
    {
        get { return GameLogic.Instance.Pets[0]; }
    }

    /// <summary>Adopts the free pug as Rex.</summary>
    private static void Adopt()
    {
        // The short waits let the scene come up before the adoption input and let the adopted pet
        // appear after it.
        Run("wait 0.2");
        Run(TestGame.Adopt("Pug", "Rex"));
        Run("wait 0.5");
    }

    /// <summary>
    /// The app loses focus (the game saves); the save is rewritten with these paws and Rex's XP, through the game's
    /// mementos; the program starts again and continues it.
    /// </summary>
    private void Reload(int paws, int xp = 0)
    {
        // Passing 0 minutes and one pet keeps the save time and the pet count as saved, so only
        // the paws and the XP change.
        Resave(paws, xp, 0, 1);
        Continue();
    }

    /// <summary>
    /// The app loses focus (the game saves); the save is rewritten through the game's mementos with these paws,
    /// Rex's XP, a save time minutes ago, Rex copied into more pets and, when given, other attribute values.
    /// </summary>
    private static void Resave(int paws, int xp, double minutesAgo, int pets, IMemento attributes = null)
    {
        // Pausing makes the game write its save, which RewriteSave then rebuilds.
        Run("pause");
        RewriteSave(s =>
        {
            // Only the first saved pet is read. Copy i takes its name plus i (nothing for copy 0),
            // the PetType whose value is i, and XP of at least the saved value, because Math.Max
            // keeps the saved XP when the given one is lower. For example, 4 pets gives Rex, Rex1,
            // Rex2 and Rex3.
            var p = (PetMemento)s.PetsMementos[0];
            var copies = Enumerable.Range(0, pets).Select(i => (IMemento)new PetMemento(p.Name + (i == 0 ? "" : i.ToString()), (PetType)i, attributes ?? p.AttributeManagerMemento,
                new LevelMemento(Math.Max(xp, ((LevelMemento)p.LevelMemento).XP)), p.TrainMemento, p.CellId)).ToList();
            // Moving SaveTime back by minutesAgo makes the next load count that span as time
            // passed while away. The other parts of the save are passed on as they were read.
            return new GameMemento(s.PlayerMemento, paws, s.TotalPaws, s.GridMemento, (List<IMemento>)s.EOMementos, copies,
                new TimeManagerMemento(((TimeManagerMemento)s.TimeManagerMemento).SaveTime.AddMinutes(-minutesAgo)), s.MissionManagerMemento, s.FingerMemento);
        });
    }

    /// <summary>The program starts again and continues the save.</summary>
    private void Continue()
    {
        // Start builds a new game on the same prefs folder; pressing Continue on the intro then
        // loads the save.
        TestGame.Start(_prefs);
        Run("press btn_Continue", "wait 1");
    }

    /// <summary>Buys the item from the construct panel and taps to place it where the game puts it.</summary>
    private static void Build(string item)
    {
        // The purchase leaves a clone of the item under Grid, and the clone's position is where
        // the tap places it.
        Run("press Menu/bn_Edit", "press pm_Left/p_Construct/sl_Scroll/li_" + item + "/btn", "wait 0.6");
        var p = HostProgram.Find("Grid/" + item + "(Clone)").transform.position;
        Run(At("tap", p), "wait 0.2");
    }

    private static T Placed<T>() where T : class
    {
        // Searches every cell of every column for the first environment object of type T,
        // returning null when none is placed.
        return Grid.Instance.Columns.SelectMany(c => c.Cells).Select(c => c.EnvironmentObject).OfType<T>().FirstOrDefault();
    }

    private static int Count(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag).Length;
    }

    /// <summary>Waits up to the seconds given, one at a time, until the condition holds.</summary>
    private static bool WaitFor(int seconds, Func<bool> condition)
    {
        // The condition is checked before each one-second wait and once more at the end. So the
        // method returns as soon as the condition holds and runs at most the given number of
        // waits.
        for (int i = 0; i < seconds && !condition(); i++)
        {
            Run("wait 1");
        }
        return condition();
    }

    [Fact]
    public void G10_TimePassing_PetFindsAndUsesItsThings_Pees()
    {
        Adopt();
        // The 2000 paws pay for the four purchases below.
        Reload(2000, 300);
        Array.ForEach(new[] { "BedBasic", "FoodBasic", "WaterBasic", "Bear" }, Build);
        float thirst = Rex.AttributeManager[AttributeType.Thirst].Value;
        int xp = Rex.Level.XP;
        bool desire = false;
        // Ninety one-second waits, checking after each one whether the desire effect is showing,
        // since it may appear and go within the run.
        for (int i = 0; i < 90; i++)
        {
            Run("wait 1");
            desire |= GameObject.Find("DesireEffect(Clone)") != null;
        }
        Assert.True(Rex.AttributeManager[AttributeType.Fun].Value < 1f);
        Assert.True(Placed<FoodBowl_BasicEO>().Quantity < 100f && Placed<WaterBowl_BasicEO>().Quantity < 100f);
        Assert.True(Rex.AttributeManager[AttributeType.Thirst].Value > thirst - 0.5f && Rex.Level.XP > xp);
        Assert.True(desire);
        Assert.True(Count("Pee") > 0);
        // With one cell at (0,0) and one at (1,0), each given different flags, Run is expected to
        // return the element at X 1.
        var finder = new PathFinder();
        finder.Add(new PathFinderElement(0, 0, true, false, false, null, false));
        finder.Add(new PathFinderElement(1, 0, false, true, false, null, false));
        Assert.Equal(1, finder.Run().X);
    }

    [Fact]
    public void G10_DirtyPet_FliesBuzzAboveIt()
    {
        Adopt();
        Reload(0, 300);
        // Fresh attributes with Cleaning at 0.1 replace the saved ones, so the pet comes back
        // dirty.
        var attributes = new AttributeManager();
        attributes[AttributeType.Cleaning].Value = 0.1f;
        Resave(0, 300, 0, 1, attributes.CreateMemento());
        Continue();
        // WaitFor allows up to 300 one-second steps for the fly sound to start. The fly effect
        // must then sit within 10 units of a point 50 above the pet.
        Assert.True(WaitFor(300, () => HostProgram.Show("Sounds/Fly_FX").Contains("playing")));
        Assert.InRange(Vector3.Distance(Rex.transform.position + new Vector3(0, 50, 0), HostProgram.Find("FlyEffect").transform.position), 0f, 10f);
    }

    [Fact]
    public void G11_TapPee_CoinsBurst_TappedCoinsReachTheCounter_OthersVanish()
    {
        Adopt();
        // Waits up to 30 s for a pee to appear, then 12 s more before tapping it.
        Assert.True(WaitFor(30, () => Count("Pee") > 0));
        Run("wait 12");
        var pee = GameObject.FindGameObjectWithTag("Pee").transform.position;
        Run(At("tap", pee), "wait 1");
        // Tapping the pee removes it, bursts Paw coins worth 9 to 40 in total and completes the
        // first pee mission. Only the tapped coin's Quantity reaches the paws total and its label;
        // after 14 s more the other coins are gone without paying.
        var coins = GameObject.FindGameObjectsWithTag("Paw").Select(c => c.GetComponent<Paw>()).ToList();
        Assert.Equal(0, Count("Pee"));
        Assert.InRange(coins.Sum(c => c.Quantity), 9, 40);
        Assert.True(GameLogic.MissionManager[MissionType.Collect_Pee_0].IsDone);
        var first = coins[0].transform.position;
        Run(At("tap", first), "wait 3");
        Assert.Equal(coins[0].Quantity, GameLogic.Instance.Paws);
        Assert.Equal(coins[0].Quantity.ToString(), HostProgram.Find("Paws/ps_Support/lbl").GetComponent<SpriteText>().Text);
        Run("wait 14");
        Assert.Equal(0, Count("Paw"));
        Assert.Equal(coins[0].Quantity, GameLogic.Instance.Paws);
    }

    [Fact]
    public void G12_AttributesPanel_BarsLocksAndInfo_RefusedWithNoPet()
    {
        // With no pet, pressing the attribute button leaves the p_NotPanel panel showing.
        Run("wait 0.2", "press Menu/bn_Attribute");
        Assert.Equal("p_NotPanel", GameLogic.PanelsScript.CurrentPanelName);
        Adopt();
        Run("press Menu/bn_Attribute");
        string panel = HostProgram.Show("pm_Left/p_Attribute");
        Assert.Contains("lbl (0,0) \"Rex\"", panel);
        // Thirst shows a bar between 0.4 and 0.5 and an icon with no animation, since the line
        // ends right after ps_Icon. Fun shows a full bar and a locked icon.
        Assert.Matches(@"li_Thirst \(0,0\)\s+ps_Panel \(0,0\)\s+pb_Bar \(0,0\) value=0\.[45]\d*\s+ps_Icon \(0,0\)\n", panel);
        Assert.Matches(@"li_Fun \(0,0\)\s+ps_Panel \(0,0\)\s+pb_Bar \(0,0\) value=1\s+ps_Icon \(0,0\) anim=locked", panel);
        // Pressing a locked attribute opens no popup; pressing an unlocked one opens the popup
        // titled with its name.
        Run("press pm_Left/p_Attribute/sl_Scroll/li_Fun/ps_Panel", "wait 1");
        Assert.False(HostProgram.Find("Popup").activeSelf);
        Run("press pm_Left/p_Attribute/sl_Scroll/li_Thirst/ps_Panel", "wait 1");
        Assert.Equal("Thirst", HostProgram.Find("Popup/TitleLabel").GetComponent<SpriteText>().Text);
    }

    [Fact]
    public void G13_SaveSchedulesRunsOutAlerts_LoadHoursLaterDrainsAndDrops()
    {
        Adopt();
        Reload(5600, 1000000);
        Build("FoodBasic");
        Build("WaterBasic");
        Build("Bone");
        // Counts the pee and poo already on the grid, so the two loads below can be compared
        // against it.
        int pees = Count("Pee") + Count("Poo");
        // The pause inside Resave writes a save whose output lists scheduled hunger and thirst
        // notifications but none for sleepiness. The rewrite adds three pet copies and moves the
        // save time 370 minutes back.
        string saved = Output(() => Resave(0, 0, 370, 4));
        Assert.Contains("[Notification] Hunger in", saved);
        Assert.Contains("[Notification] Thirst in", saved);
        Assert.DoesNotContain("Sleepiness", saved);
        Continue();
        Assert.Equal(4, GameLogic.Instance.Pets.Count);
        // units is 4 pets times 370 minutes, in days: 1480 / 1440 ≈ 1.03. The food bowl should
        // lose units / 2 times its ConsumeSpeed from 100, and the water bowl units / 7 times its
        // own from 101, each to within 1.
        float units = 370f * 4 / 60 / 24;
        Assert.Equal(100f - units / 2 * Constants.EOConfig[ConfigType.FoodBowl_Basic].ConsumeSpeed, Placed<FoodBowl_BasicEO>().Quantity, 1);
        Assert.Equal(101f - units / 7 * Constants.EOConfig[ConfigType.WaterBowl_Basic].ConsumeSpeed, Placed<WaterBowl_BasicEO>().Quantity, 1);
        // Every pet's vital force falls to between 0.05 and 0.2, and no pee or poo is added.
        Assert.All(GameLogic.Instance.Pets, p => Assert.InRange(p.AttributeManager[AttributeType.VitalForce].Value, 0.05f, 0.2f));
        Assert.Equal(pees, Count("Pee") + Count("Poo"));

        // With the save 15.5 days back, the food bowl empties to 0, two more pee or poo appear and
        // every pet is gone.
        Resave(0, 0, 15.5 * 24 * 60, 4);
        Continue();
        Assert.Equal(0f, Placed<FoodBowl_BasicEO>().Quantity, 2);
        Assert.Equal(pees + 2, Count("Pee") + Count("Poo"));
        Assert.Empty(GameLogic.Instance.Pets);
    }

    [Fact]
    public void G14_Gifts_QueuedAndChargedWhenDone_RefusedWithoutPaws_ElixirGoesToBilling()
    {
        Adopt();
        Reload(1000, 20000);
        // The pill opens the paws popup instead of being bought. The vitamin is queued: the paws
        // stay at 1000 at first and drop to 250 once it is done, so 750 is charged, and health
        // then reads about 0.8.
        Run("press Menu/bn_Gift", "press pm_Left/p_Gift/sl_Scroll/li_Pill/btn");
        Assert.NotEqual(PopupPawsScript.PopupState.Hide, GameLogic.PopupPaws.State);
        Run("press PopupPaws/btn_Close", "wait 1", "press pm_Left/p_Gift/sl_Scroll/li_Vitamin/btn");
        Assert.Equal(1000, GameLogic.Instance.Paws);
        Assert.True(WaitFor(30, () => GameLogic.Instance.Paws == 250));
        Run("wait 2");
        Assert.Equal(0.8f, Rex.AttributeManager[AttributeType.Health].Value, 1);
        // The elixir goes to billing, which answers "not paid", so the player's Elixir stays 0.
        Assert.Contains("[Billing] purchase " + Constants.IAP_Elixir + ": not paid", Output(() => Run("press pm_Left/p_Gift/sl_Scroll/li_Elixir/btn")));
        Assert.Equal(0, GameLogic.Instance.Player.Elixir);
    }

    /// <summary>
    /// The pet obeys at random: a wrong trick is scolded for free until one is right; its snack raises the skill, which
    /// completes the first training mission, and the skill decays by the minute. The next snack is refused without paws.
    /// </summary>
    [Fact]
    public void G15_Training_SnackPaysAndTrains_SkillDecays_RefusedWithoutPaws_ScoldIsFree()
    {
        const string feedback = "press pm_Left/p_Feedback/sl_Scroll/";
        Adopt();
        Reload(100, 20000);
        Run("press Menu/bn_Training");
        Assert.DoesNotContain("ps_Price", HostProgram.Show("pm_Left/p_Training"));
        // Up to 40 tries. Each one waits up to 40 s for the feedback panel, then answers correct
        // or wrong by what the pet did, and the loop stops once Sit leaves 0.
        for (int i = 0; i < 40 && Rex.Train[TrainType.Sit].Value == 0f; i++)
        {
            Run("press pm_Left/p_Training/sl_Scroll/li_Sit/btn");
            Assert.True(WaitFor(40, () => GameLogic.PanelsScript.CurrentPanelName == "p_Feedback"));
            Run(feedback + (Rex.DoneCorrectAction ? "li_Correct/btn" : "li_Wrong/btn"));
        }
        // Only the snack is charged: 100 paws become 40, so the one snack costs 60 however many
        // wrong tries came before it.
        Assert.Equal((1f, 40), (Rex.Train[TrainType.Sit].Value, GameLogic.Instance.Paws));
        Assert.True(GameLogic.MissionManager[MissionType.Train_Sit_0].IsDone);
        // After 61 s, Sit has fallen from 1 to 0.97, to three decimals.
        Run("wait 61");
        Assert.Equal(0.97f, Rex.Train[TrainType.Sit].Value, 3);
        Run("press pm_Left/p_Training/sl_Scroll/li_Sit/btn");
        Assert.True(WaitFor(40, () => GameLogic.PanelsScript.CurrentPanelName == "p_Feedback"));
        // With 40 paws, the snack for a correct answer is refused through the paws popup. After
        // the popup closes, a wrong answer still returns to training and costs nothing.
        Run(feedback + "li_Correct/btn");
        Assert.NotEqual(PopupPawsScript.PopupState.Hide, GameLogic.PopupPaws.State);
        Run("press PopupPaws/btn_Close", "wait 1", feedback + "li_Wrong/btn");
        Assert.Equal(("p_Training", 40), (GameLogic.PanelsScript.CurrentPanelName, GameLogic.Instance.Paws));
    }

    [Fact]
    public void G16_PettingTheDog_IsFree()
    {
        Adopt();
        Reload(300);
        Run("press Menu/bn_Training", "press pm_Left/p_Training/sl_Scroll/li_Pet/btn");
        // Petting sets a forced PetAction, and once that action ends the paws are still 300.
        Assert.IsType<PetAction>(Rex.ForcedAction);
        Assert.True(WaitFor(30, () => !Rex.HaveForcedAction));
        Assert.Equal(300, GameLogic.Instance.Paws);
    }

    [Fact]
    public void G17_MissionXpLevelsUp_EffectAlertsAndGrowth()
    {
        Adopt();
        Reload(80, 15);
        float size = Rex.transform.localScale.x;
        Build("WaterBasic");
        // The first press collects the finished first-pet mission, which brings up the water bowl
        // mission. The build above has already done that mission, and collecting it brings Rex to
        // level 2 within 5 s.
        Run("press Menu/bn_Mission", "press pm_Left/p_Mission/sl_Scroll/mover/MissionItem/btn_Panel", "wait 2");
        Assert.Contains("\"Buy Basic water bowl\"", HostProgram.Show("pm_Left/p_Mission/sl_Scroll/mover/MissionItem"));
        Run("press pm_Left/p_Mission/sl_Scroll/mover/MissionItem/btn_Panel");
        Assert.True(WaitFor(5, () => Rex.Level.CurrentLevel == 2));
        // Level-up shows the effect with the pug's head and plays its sound. Rex has grown 3 s
        // later, and the attribute alert shows; the attribute popup then names Sleepiness.
        Assert.Contains("Head (0,0) anim=Pug", HostProgram.Show("LevelUpEffect"));
        Assert.Contains("playing", HostProgram.Show("Sounds/LevelUp_FX"));
        Run("wait 3");
        Assert.True(Rex.transform.localScale.x > size);
        Assert.DoesNotContain("hidden", HostProgram.Show("Menu/bn_Attribute/ps_Alert"));
        Run("press Menu/bn_Attribute", "wait 1");
        Assert.Equal("Sleepiness", HostProgram.Find("Popup/ContentLabel").GetComponent<SpriteText>().Text.Trim());
    }

    [Fact]
    public void G18_FirstPetMission_AlertsReportsAndPaysWhenTapped()
    {
        // Output captures what adoption prints: the first-pet achievement unlock. The adoption
        // also sets the mission alert.
        string log = Output(Adopt);
        Assert.Contains("[PlayGameServices] unlock achievement ACHIEVEMENT_ID_BUY_FIRST_PET", log);
        Assert.True(GameLogic.PanelsScript.HasMissionAlert);
        Run("press Menu/bn_Mission");
        Assert.Contains("\"Buy your first pet\"", HostProgram.Show("pm_Left/p_Mission"));
        // Collecting the first-pet mission raises the paws from 0 to 100 and removes the mission
        // from the list.
        Run("press pm_Left/p_Mission/sl_Scroll/mover/MissionItem/btn_Panel", "wait 4");
        Assert.Equal(100, GameLogic.Instance.Paws);
        Assert.DoesNotContain("\"Buy your first pet\"", HostProgram.Show("pm_Left/p_Mission"));
    }

    [Fact]
    public void G19_FingerPointsAtTheNextStep_ItsStateSurvivesASave()
    {
        // Before adoption the finger points at (-325, -5, 0). After the first mission is collected
        // and the mission panel reopened, it points at (-325, 160, 0).
        Run("wait 0.5");
        Assert.Equal(new Vector3(-325, -5, 0), HostProgram.Find("Finger").transform.position);
        Adopt();
        Run("press Menu/bn_Mission", "press pm_Left/p_Mission/sl_Scroll/mover/MissionItem/btn_Panel", "wait 4", "press Menu/bn_Mission");
        Assert.Equal(new Vector3(-325, 160, 0), HostProgram.Find("Finger").transform.position);
        Build("FoodBasic");
        // After a food bowl is built and the game reloaded, the finger is restored from the save.
        // It points at the environment object in the first cell of column 2, offset by (0, 50,
        // -20), with its sprite shown.
        Reload(20);
        var obstacle = ((MonoBehaviour)Grid.Instance.Columns[2].Cells[0].EnvironmentObject).transform.position;
        Assert.Equal(obstacle + new Vector3(0, 50, -20), HostProgram.Find("Finger").transform.position);
        Assert.True(HostProgram.Find("Finger/Sprite").activeSelf);
    }
}
