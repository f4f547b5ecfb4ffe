// The game's rules through its own classes in a minimal GamePlay set-up of the engine stand-in (no host scenes):
// save/load (G2), paws trade (G8), fill (G9), needs (G10), offline time (G13), training (G15), levels (G17), missions (G18).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FrozenFramework.Patterns;
using SmoothMoves;
using UnityEngine;
using Xunit;

public class GameRulesTests : IDisposable
{
    private readonly string _prefs = Directory.CreateTempSubdirectory("md5-rules-").FullName;
    private readonly Dictionary<string, GameObject> _made = new Dictionary<string, GameObject>();

    public void Dispose()
    {
        Directory.Delete(_prefs, true);
    }

    private GameObject Make(string path, params Type[] components)
    {
        int slash = path.LastIndexOf('/');
        var go = new GameObject(path.Substring(slash + 1));
        if (slash > 0)
        {
            go.transform.parent = (_made.GetValueOrDefault(path.Substring(0, slash)) ?? Make(path.Substring(0, slash))).transform;
        }
        Array.ForEach(components, c => go.AddComponent(c));
        return _made[path] = go;
    }

    /// <summary>
    /// A run of the GamePlay scene's game objects that these rules reach (fresh engine, statics and missions over
    /// this test's prefs); its first frame loads the saved game or creates a new one.
    /// </summary>
    private GameLogic NewRun()
    {
        Engine.Reset();
        _made.Clear();
        PlayerPrefs.Folder = _prefs;
        TestGame.FreshStatics();

        Make("Prefabs").SetActive(false);
        Make("Prefabs/Cell", typeof(Cell), typeof(PackedSprite));
        Make("Prefabs/Column", typeof(Column)).GetComponent<Column>()._cellPrefab = _made["Prefabs/Cell"];
        Make("Prefabs/Rock", typeof(Obstacle_EO));
        Make("Prefabs/Paw", typeof(Paw)).tag = "Paw";
        Make("Prefabs/Paw/Sprite", typeof(PackedSprite));
        Make("Prefabs/Bowl", typeof(FoodBowl_BasicEO));
        Make("Prefabs/Bowl/Sprite", typeof(PackedSprite));
        Make("Prefabs/Pug", typeof(Pet)).GetComponent<Pet>()._petType = PetType.Pug;
        Make("Prefabs/Pug/Pet", typeof(BoneAnimation));
        var prefabs = Make("GamePrefabs", typeof(GamePrefabs)).GetComponent<GamePrefabs>();
        prefabs._rock0Prefab = prefabs._rock1Prefab = prefabs._rock2Prefab = _made["Prefabs/Rock"];
        prefabs._grass0Prefab = prefabs._grass1Prefab = prefabs._grass4Prefab = _made["Prefabs/Rock"];
        prefabs._pawPrefab = _made["Prefabs/Paw"];
        prefabs._foodBasicPrefab = _made["Prefabs/Bowl"];
        prefabs._pugPrefab = _made["Prefabs/Pug"];
        prefabs._fixEffectPrefab = Make("Prefabs/Fix", typeof(FixEffect));
        prefabs._flyEffectPrefab = Make("Prefabs/Fly", typeof(FlyEffect));
        prefabs._fx_Level = Make("Prefabs/Level", typeof(ParticleSystem));

        Make("Grid", typeof(Grid)).GetComponent<Grid>()._columnPrefab = _made["Prefabs/Column"];
        Make("Music", typeof(AudioSource));
        foreach (var fx in "Bath Drink Jump Pee Sick Sleep Eat Clean".Split(' '))
        {
            Make(fx + "_FX", typeof(AudioSource), typeof(MultipleLoopFX));
        }
        foreach (var fx in "Poo Fill Cash JumpCoin Error Button Star Frog Hedgehog Ball Duck Bear WrongFeedback CorrectFeedback ConstructEndDrag ConstructSelectObject ConstructStartDrag".Split(' '))
        {
            Make(fx + "_FX", typeof(AudioSource), typeof(SingleFX));
        }
        Make("LevelUp_FX", typeof(AudioSource), typeof(SuperSingleFX));
        Make("Fly_FX", typeof(AudioSource), typeof(RandomSingleFX)).GetComponent<RandomSingleFX>()._clips = new AudioClip[0];
        Make("Talk_FX", typeof(AudioSource), typeof(RandomSingleFX)).GetComponent<RandomSingleFX>()._clips = new AudioClip[0];
        Make("TipToInsert");
        Make("PawTarget").transform.position = new Vector3(355, 240, 0);
        Make("MoveIcon", typeof(MoveIcon));
        Make("Finger/Sprite", typeof(PackedSprite));
        _made["Finger"].AddComponent<Finger>();
        Make("LevelUpEffect/Head", typeof(PackedSprite));
        _made["LevelUpEffect"].AddComponent<LevelUpEffect>();
        _made["LevelUpEffect"].AddComponent<Animation>().AddClip("LevelUp", 1f, false, new AnimationEvent { time = 1f, functionName = "AnimationEnd" });
        Make("pm_Left/p_NotPanel", typeof(UIPanel));
        Make("pm_Left/p_Feedback", typeof(UIPanel));
        Make("pm_Left/p_Feedback/sl_Scroll", typeof(UIScrollList));
        _made["pm_Left"].AddComponent<UIPanelManager>();
        var feedback = Make("pm_Left/p_Feedback/Script", typeof(PackedSprite), typeof(SpriteText), typeof(FeedbackScript)).GetComponent<FeedbackScript>();
        feedback._ps_Before = feedback._ps_After = feedback.GetComponent<PackedSprite>();
        feedback._lbl_CorrectPrice = feedback.GetComponent<SpriteText>();
        foreach (var button in "Attribute Edit Gift Mission PetShop Training".Split(' '))
        {
            Make("Menu/bn_" + button, typeof(UIRadioBtn));
            Make("Menu/bn_" + button + "/ps_Alert", typeof(PackedSprite));
        }
        Make("Menu/Panels", typeof(PanelsScript));
        var game = Make("GameLogic", typeof(GameLogic)).GetComponent<GameLogic>();
        Engine.Step(0.1f);
        return game;
    }

    private FoodBowl_BasicEO PlaceBowl(GameLogic game, float quantity)
    {
        var bowl = (FoodBowl_BasicEO)game.AddGOInGrid(_made["Prefabs/Bowl"], Grid.Instance.AvailableCells[0]);
        Engine.Step(0.1f);
        bowl.Quantity = quantity;
        return bowl;
    }

    private static FoodBowl_BasicEO Bowl()
    {
        return Grid.Instance.Columns.SelectMany(c => c.Cells).Select(c => c.EnvironmentObject).OfType<FoodBowl_BasicEO>().First();
    }

    private static IEnumerable<string> Layout()
    {
        return Grid.Instance.Columns.SelectMany(c => c.Cells).Where(c => c.EnvironmentObject != null)
            .Select(c => c.Column.Id + "," + c.Id + ":" + c.EnvironmentObject.GetType().Name).OrderBy(s => s).ToList();
    }

    [Fact]
    public void G2_SavedGameLoadsBackInALaterRun_WithItsBackup()
    {
        var game = NewRun();
        game.NewPet(PetType.Pug, "Rex").Level.XP = 50;
        PlaceBowl(game, 40f);
        game.Paws = 300;
        GameLogic.MissionManager.Update(MissionEventType.Picked_Coin);
        var layout = Layout();
        game.SaveGame(true);

        game = NewRun();
        var rex = Assert.Single(game.Pets);
        Assert.Equal(("Rex", PetType.Pug, 50), (rex.Name, rex._petType, rex.Level.XP));
        Assert.Equal(layout, Layout());
        Assert.Equal(40f, Bowl().Quantity, 1);
        Assert.Equal((300, 0, true), (game.Paws, game.Player.FreePets, game.Player.Has_IAP_Pug));
        Assert.Equal(1f, GameLogic.MissionManager[MissionType.Pick_Coins_0].CurrentValue);
        Assert.Equal(PlayerPrefs.GetString("SavedGame"), FrozenPlayerPrefs.GetString("SavedGameBackup", null));
    }

    [Fact]
    public void G8_PawsTrade_BuysWhatThePawsCover_RefusesTheRest()
    {
        var game = NewRun();
        game.Paws = 150;
        Assert.True(game.PawTradeManager.CanBuy(PawTradeType.BuyFoodBowlBasic));
        Assert.True(game.PawTradeManager.Buy(PawTradeType.BuyFoodBowlBasic));
        Assert.Equal(50, game.Paws);
        Assert.False(game.PawTradeManager.CanBuy(PawTradeType.BuyFoodBowlBasic));
        Assert.False(game.PawTradeManager.Buy(PawTradeType.BuyFoodBowlBasic));
        Assert.False(game.PawTradeManager.Buy(51));
        Assert.Equal(50, game.Paws);
    }

    [Fact]
    public void G9_FillingABowlToFull_PaysItsCoinsAndRaisesTheMission()
    {
        var game = NewRun();
        var bowl = PlaceBowl(game, 30f);
        bowl.Fix();
        Assert.True(bowl.IsFixing);
        Assert.NotNull(GameObject.Find("Fix(Clone)"));
        for (int i = 0; i < 8; i++)
        {
            Engine.Step(0.1f);
        }
        Assert.Equal((100f, false), (bowl.Quantity, bowl.IsFixing));
        var paws = GameObject.FindGameObjectsWithTag("Paw").Select(p => p.GetComponent<Paw>()).ToArray();
        Assert.Equal(60, paws.Sum(p => p.Quantity));
        Assert.True(GameLogic.MissionManager[MissionType.Fill_Food_0].IsDone);

        Array.ForEach(paws, p => p.ForceTap());
        for (int i = 0; i < 30; i++)
        {
            Engine.Step(0.1f);
        }
        Assert.Equal(60, game.Paws);
        bowl.Fix();
        Assert.False(bowl.IsFixing);
    }

    [Fact]
    public void G10_NeedsDrainFromTheirLevel_AnEmptyNeedWearsVitalForce()
    {
        var needs = NewRun().NewPet(PetType.Pug, "Rex").AttributeManager;
        needs.Update(10f);
        Assert.Equal(0.5f - 0.07f, needs[AttributeType.Thirst].Value, 4);
        Assert.Equal(1f - 0.025f, needs[AttributeType.Poo].Value, 4);
        Assert.Equal(1f, needs[AttributeType.Sleepiness].Value);
        Assert.Equal(0f, needs[AttributeType.Hunger].Value);
        Assert.Equal(1f - 0.05f / 100f, needs[AttributeType.VitalForce].Value, 5);
        Assert.Equal((1f + 0.43f + 0f + 0.5f + 0.5f + 1f) / 6f, needs[AttributeType.Happiness].Value, 4);
    }

    [Fact]
    public void G13_LoadingASaveFromHoursAgo_DrainsSuppliesAndVitalForce()
    {
        var game = NewRun();
        game.NewPet(PetType.Pug, "Rex");
        PlaceBowl(game, 40f);
        game.SaveGame(true);
        TestGame.RewriteSave(saved => new GameMemento(saved.PlayerMemento, saved.Paws, saved.TotalPaws, saved.GridMemento, (List<IMemento>)saved.EOMementos,
            saved.PetsMementos, new TimeManagerMemento(DateTime.Now.AddMinutes(-180)), saved.MissionManagerMemento, saved.FingerMemento));

        game = NewRun();
        Assert.Equal(40f - 180f / 2880f * 5f, Bowl().Quantity, 2);
        Assert.Equal(1f - 180f * 100f / 12f / 3600f, game.Pets[0].AttributeManager[AttributeType.VitalForce].Value, 3);
    }

    [Fact]
    public void G15_ASnackForAnObeyedTrickRaisesItsSkill_ScoldingLowersIt_SkillDecays()
    {
        var game = NewRun();
        var rex = game.NewPet(PetType.Pug, "Rex");
        Engine.Step(0.1f);
        game.Paws = 200;
        for (int i = 0; i < 100 && !rex.DoneCorrectAction; i++)
        {
            rex.Sit();
            rex.DoCommandAction();
        }
        rex.ReceiveSnack();
        Assert.Equal((1f, 140), (rex.Train[TrainType.Sit].Value, game.Paws));
        Assert.True(GameLogic.MissionManager[MissionType.Train_Sit_0].IsDone);
        rex.ReceiveScold();
        Assert.Equal(0f, rex.Train[TrainType.Sit].Value);

        rex.Train[TrainType.GiveFive].Value = 50f;
        rex.Train.Update(1f);
        rex.Train.Update(59f);
        Assert.Equal(49.7f, rex.Train[TrainType.GiveFive].Value, 3);
        rex.Train.Update(1f);
        Assert.Equal(49.4f, rex.Train[TrainType.GiveFive].Value, 3);
    }

    [Fact]
    public void G17_LevelFollowsXp_ALevelUpGrowsThePet()
    {
        var game = NewRun();
        var rex = game.NewPet(PetType.Pug, "Rex");
        Engine.Step(0.1f);
        float size = rex.transform.localScale.x;
        rex.Level.XP = 19;
        Assert.Equal(1, rex.Level.CurrentLevel);
        rex.Level.XP = 120;
        Assert.Equal(4, rex.Level.CurrentLevel);
        Engine.Step(1.1f);
        Assert.True(rex.transform.localScale.x > size);
        rex.Level.XP = 96269;
        Assert.Equal(33, rex.Level.CurrentLevel);
        rex.Level.XP = 3000000;
        Assert.Equal(99, rex.Level.CurrentLevel);
    }

    [Fact]
    public void G18_EventsAdvanceMissions_TheFirstPetCompletesItsMission()
    {
        var game = NewRun();
        game.NewPet(PetType.Pug, "Rex");
        Assert.True(GameLogic.MissionManager[MissionType.BuyFirstPet].IsDone);
        Assert.True(GameLogic.PanelsScript.HasMissionAlert);

        var coins = GameLogic.MissionManager[MissionType.Pick_Coins_0];
        var next = GameLogic.MissionManager[MissionType.Pick_Coins_1];
        for (int i = 0; i < 9; i++)
        {
            GameLogic.MissionManager.Update(MissionEventType.Picked_Coin);
        }
        Assert.Equal((9f, false, false), (coins.CurrentValue, coins.IsDone, next.IsVisible));
        GameLogic.MissionManager.Update(MissionEventType.Picked_Coin);
        Assert.Equal((true, true), (coins.IsDone, next.IsVisible));
        Assert.Equal(2, GameLogic.MissionManager.DoneMissions);
    }
}
