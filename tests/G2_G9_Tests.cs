// G2-G9 through the host: new and saved games, pause, quit, the pet shop and the name popup, selecting and
// scrolling, building and editing. Paws and levels come from a saved game written by the game's own save and
// rewritten with its memento classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FrozenFramework.Patterns;
using Host;
using UnityEngine;
using Xunit;
using static TestGame;

public class G2_G9_Tests : IDisposable
{
    /// <summary>
    /// Scroll-list paths of the three left panels. Callers append an item name such as li_Pug or
    /// li_Move, then the child button to press.
    /// </summary>
    private const string Shop = "pm_Left/p_PetShop/sl_Scroll/", Edit = "pm_Left/p_Edit/sl_Scroll/", Construct = "pm_Left/p_Construct/sl_Scroll/";

    /// <summary>
    /// Each test instance gets its own temporary prefs folder named by a new GUID, so one test's
    /// saves never reach another test; Dispose deletes the folder recursively.
    /// </summary>
    private readonly string _prefs = Path.Combine(Path.GetTempPath(), "md5-g2g9-" + Guid.NewGuid().ToString("N"));

    public G2_G9_Tests()
    {
        // xUnit builds a new instance for each test, so each test starts a fresh game on an empty
        // prefs folder, with a short wait before any input.
        TestGame.Start(_prefs);
        Run("wait 0.2");
    }

    public void Dispose()
    {
        // IAP.Paid is static and several tests set it to true. Resetting it here keeps later tests
        // on unpaid billing.
        IAP.Paid = false;
        Directory.Delete(_prefs, true);
    }

    private static GameLogic Game
    {
        get { return GameLogic.Instance; }
    }

    private static void Adopt(string breed, string name)
    {
        // The half-second wait lets the adoption settle before the caller sends its next input.
        Run(TestGame.Adopt(breed, name));
        Run("wait 0.5");
    }

    /// <summary>Waits until the pet has peed its fill (it then holds on for a minute) and cleans the pee: coins burst out.</summary>
    private static void PeeAndClean()
    {
        // Polls once per simulated second, at most 60 times, until Pee reaches 0.4. If it never
        // does, the loop just ends and the tap below still runs.
        for (int i = 0; i < 60 && Game.Pets[0].AttributeManager[AttributeType.Pee].Value < 0.4f; i++)
        {
            Run("wait 1");
        }
        // Unity returns an empty array when no object is tagged Pee, so indexing [0] then throws
        // and the test fails here.
        Run(At("tap", GameObject.FindGameObjectsWithTag("Pee")[0].transform.position), "wait 1.5");
    }

    /// <summary>
    /// Columns accepts negative indices: the walled columns run from -3 to 3.
    /// </summary>
    private static Cell CellAt(int column, int cell)
    {
        return Grid.Instance.Columns[column].Cells[cell];
    }

    /// <summary>A free cell of the column (a look before the tap: the pet pees where it likes).</summary>
    private static Cell FreeCell(int column)
    {
        // Last takes the final empty cell in the column's order and throws if every cell is
        // occupied.
        return Grid.Instance.Columns[column].Cells.Last(c => c.EnvironmentObject == null);
    }

    /// <summary>Selects the object on the cell and presses an edit item.</summary>
    private static void EditCell(Cell cell, string item)
    {
        // The short wait between the tap and the press gives the selection time to take effect
        // before the edit item is pressed.
        Run(At("tap", cell.transform.position), "wait 0.3", "press " + Edit + item + "/btn_Panel");
    }

    private static bool ErrorAndPawsPopup()
    {
        // Both conditions must hold at once: the error sound still playing and a non-empty
        // PopupPaws dump. Call it right after the refused action.
        return HostProgram.Find("Sounds/Error_FX").GetComponent<AudioSource>().isPlaying && HostProgram.Show("PopupPaws").Length > 0;
    }

    /// <summary>
    /// Adopts Rex, lets him pee and cleans it, saves through the app's pause (the coins are lost), rewrites the save as
    /// GameLogic.SaveGame does with these paws, Rex's experience and more objects, and starts a later run on it.
    /// </summary>
    private void PlayOnSave(int paws, int xp, params IMemento[] objects)
    {
        Adopt("Pug", "Rex");
        // Cleaning drops coins on the ground, and pausing right after saves without them.
        PeeAndClean();
        Run("pause");
        RewriteSave(saved =>
        {
            // The saved pet list holds only Rex, at index 0. His record is rebuilt with a fresh
            // LevelMemento of the given experience; name, breed, attributes, training and cell are
            // kept.
            var rex = (PetMemento)saved.PetsMementos[0];
            var pets = new List<IMemento> { new PetMemento(rex.Name, rex.PetType, rex.AttributeManagerMemento, new LevelMemento(xp), rex.TrainMemento, rex.CellId) };
            // paws replaces the saved paw count while TotalPaws stays as saved. The extra object
            // mementos are appended after the saved ones.
            return new GameMemento(saved.PlayerMemento, paws, saved.TotalPaws, saved.GridMemento, saved.EOMementos.Concat(objects).ToList(), pets,
                saved.TimeManagerMemento, saved.MissionManagerMemento, saved.FingerMemento);
        });
        // Resetting statics and the host on the same prefs folder acts as a later run, and
        // Continue loads the rewritten save.
        TestGame.Start(_prefs);
        Run("press btn_Continue", "wait 1");
    }

    [Fact]
    public void G2_FirstRunCreatesTheWalledGrid_AndALaterRunLoadsTheSave()
    {
        // A first run builds seven columns. Columns -3, -2, 2 and 3 must together hold 16 boundary
        // obstacles.
        Assert.Equal(7, Grid.Instance.Columns.Count);
        var walls = new[] { -3, -2, 2, 3 }.SelectMany(c => Grid.Instance.Columns[c].Cells).Select(c => c.EnvironmentObject).OfType<Obstacle_EO>();
        Assert.Equal(16, walls.Count(o => o.IsBoundaryObstacle));
        Adopt("Pug", "Rex");
        PeeAndClean();
        // Pressing the mission item before and after building the bowl changes mission and
        // tutorial state, which the reload below must reproduce exactly.
        Run("press Menu/bn_Mission", "wait 0.5", "press pm_Left/p_Mission/sl_Scroll/mover/MissionItem/btn_Panel", "wait 3");
        Run("press Menu/bn_Edit", "press " + Construct + "li_FoodBasic/btn", "wait 1", At("tap", CellAt(0, 0).transform.position), "wait 0.5");
        Run("press Menu/bn_Mission", "wait 0.5", "press pm_Left/p_Mission/sl_Scroll/mover/MissionItem/btn_Panel", "wait 3");
        // Single fails unless exactly one basic food bowl is on the grid. Its column and cell, the
        // paws, each mission's id, visibility and progress, and the tutorial state are captured
        // before saving.
        var bowl = Grid.Instance.Columns.SelectMany(c => c.Cells).Single(c => c.EnvironmentObject is FoodBowl_BasicEO);
        int column = bowl.Column.Id, cell = bowl.Id, paws = Game.Paws;
        var missions = GameLogic.MissionManager.Select(m => m.Id + ":" + m.IsVisible + ":" + m.CurrentValue).ToList();
        int tutorial = ((FingerMemento)GameLogic.Finger.CreateMemento()).GameState;
        Run("pause");
        TestGame.Start(_prefs);
        Run("press btn_Continue", "wait 1");
        Assert.Equal("Rex", Assert.Single(Game.Pets).Name);
        Assert.IsType<FoodBowl_BasicEO>(CellAt(column, cell).EnvironmentObject);
        // Requiring paws above 0 and tutorial state other than 0 keeps the equality checks from
        // passing on a blank new game.
        Assert.True(paws > 0);
        Assert.Equal(paws, Game.Paws);
        Assert.Equal(missions, GameLogic.MissionManager.Select(m => m.Id + ":" + m.IsVisible + ":" + m.CurrentValue));
        Assert.Equal(tutorial, ((FingerMemento)GameLogic.Finger.CreateMemento()).GameState);
        Assert.NotEqual(0, tutorial);
    }

    [Fact]
    public void G2_BrokenSaveFallsBackToTheBackup_ThenToANewGame()
    {
        Adopt("Pug", "Rex");
        // The first Continue load puts a backup in place, and its pause saves again.
        Run("pause");
        TestGame.Start(_prefs);
        Run("press btn_Continue", "wait 1", "pause");
        // With only the main save corrupted, Continue must fall back to the backup and find Rex
        // again.
        PlayerPrefs.SetString("SavedGame", "broken");
        PlayerPrefs.Save();
        TestGame.Start(_prefs);
        Run("press btn_Continue", "wait 1");
        Assert.Equal("Rex", Assert.Single(Game.Pets).Name);
        Run("pause");
        // Now both the save and the backup are corrupted; the backup key is set through
        // FrozenPlayerPrefs. The game must start new: no pets, seven columns and 12 available
        // cells.
        PlayerPrefs.SetString("SavedGame", "broken");
        FrozenPlayerPrefs.SetString("SavedGameBackup", "broken");
        PlayerPrefs.Save();
        TestGame.Start(_prefs);
        Run("press btn_Continue", "wait 1");
        Assert.Empty(Game.Pets);
        Assert.Equal(7, Grid.Instance.Columns.Count);
        Assert.Equal(12, Grid.Instance.AvailableCells.Count);
    }

    /// <summary>A pet bought from the store (paid by test code) comes back to a new game from the store's records.</summary>
    [Fact]
    public void G2_NewGameRestoresThePurchasesTheStoreHolds()
    {
        Adopt("Pug", "Rex");
        // Billing answers paid only for the Fox press, so exactly one purchase succeeds.
        IAP.Paid = true;
        Run("press Menu/bn_PetShop", "press " + Shop + "li_Fox/btn_Panel", "wait 1");
        IAP.Paid = false;
        Run("pause");
        TestGame.Start(_prefs);
        // RightButton answers the new-game popup. The Fox flag is still false at once and true six
        // seconds later, and HasNoAds reads 1.
        Run("press btn_NewGame", "wait 1", "press Popup/RightButton", "wait 1");
        Assert.False(Game.Player.Has_IAP_Fox);
        Run("wait 6");
        Assert.True(Game.Player.Has_IAP_Fox);
        Assert.Equal(1, FrozenPlayerPrefs.GetInt("HasNoAds", 0));
    }

    /// <summary>The program ends on quit: the backup that loading the save set, never saved by the game, is written.</summary>
    [Fact]
    public void G2_PrefsAreWrittenWhenTheProgramEnds()
    {
        Adopt("Pug", "Rex");
        Run("pause");
        // Program.Main runs instead of TestGame.Start, so statics are reset by hand. Its input is
        // three scripted lines, and Output swallows what it prints.
        TestGame.FreshStatics();
        var input = Console.In;
        Console.SetIn(new StringReader("press btn_Continue\nwait 1\nquit\n"));
        try
        {
            Output(() => Program.Main(new[] { "--prefs", _prefs }));
        }
        finally
        {
            // Console.In is restored even if Main throws.
            Console.SetIn(input);
        }
        // After quitting, the prefs JSON on disk must contain the backup key.
        Assert.Contains("SavedGameBackup", File.ReadAllText(Path.Combine(_prefs, "PlayerPrefs.json")));
    }

    [Fact]
    public void G3_PauseSavesLosingCoinsOnTheGround_ResumeRebuildsFromTheSave()
    {
        Adopt("Pug", "Rex");
        PeeAndClean();
        // Coins lie on the ground before the pause. Afterwards none are left and paws stay 0, so
        // uncollected coins are lost.
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Paw"));
        var before = Game.Pets[0];
        Run("pause", "resume", "wait 0.5");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Paw"));
        Assert.Equal(0, Game.Paws);
        // NotSame shows that resume rebuilt the pet object from the save instead of keeping the
        // old one.
        Assert.NotSame(before, Game.Pets[0]);
        Assert.Equal("Rex", Assert.Single(Game.Pets).Name);
    }

    [Fact]
    public void G4_EscapeAsksToQuit_NoKeepsPlaying_YesSavesAndEnds()
    {
        Adopt("Pug", "Rex");
        Run("key Escape", "wait 1");
        Assert.Contains("\"Do you want to quit the game?\"", HostProgram.Show("Popup"));
        // RightButton means no: nothing quits and no save is written. Then LeftButton means yes: a
        // quit is requested and the save exists.
        Run("press Popup/RightButton", "wait 1");
        Assert.False(Engine.QuitRequested);
        Assert.Empty(PlayerPrefs.GetString("SavedGame", ""));
        Run("key Escape", "wait 1", "press Popup/LeftButton", "wait 2");
        Assert.True(Engine.QuitRequested);
        Assert.NotEmpty(PlayerPrefs.GetString("SavedGame", ""));
    }

    [Fact]
    public void G5_FirstPetIsFree_ASecondBreedGoesToBillingWhichAnswersUnpaid()
    {
        Run("press Menu/bn_PetShop");
        // With no pets, no item in the shop shows a price.
        Assert.DoesNotContain("ps_Price", HostProgram.Show("pm_Left/p_PetShop"));
        Run("press " + Shop + "li_Pug/btn_Panel", "wait 1", "press PopupPetName/ps_Panel/btn_Ok", "wait 0.5");
        Run("press Menu/bn_PetShop");
        // The adopted breed leaves the list, and Fox is priced "0.99".
        Assert.DoesNotContain("li_Pug", HostProgram.Show("pm_Left/p_PetShop"));
        Assert.Contains("\"0.99\"", HostProgram.Show(Shop + "li_Fox"));
        // IAP.Paid is false, so billing refuses. The name popup stays hidden and Rex stays the
        // only pet.
        Run("press " + Shop + "li_Fox/btn_Panel", "wait 1");
        Assert.Equal(PopupPetNameScript.PopupState.Hide, GameLogic.PopupPetName.State);
        Assert.Single(Game.Pets);
    }

    [Fact]
    public void G5_WithFourPetsTheShopListsNoBreed_NoFifthPet()
    {
        // Paid is set before adopting so the paid breeds go through. Once four pets exist the shop
        // lists no li_ items, and pressing an item path adds no fifth pet.
        IAP.Paid = true;
        Adopt("Pug", "Rex");
        Adopt("Fox", "Foxy");
        Adopt("Poodle", "Puff");
        Adopt("York", "Yoyo");
        Run("press Menu/bn_PetShop", "press " + Shop + "li_Fox/btn_Panel", "wait 1");
        Assert.DoesNotContain("li_", HostProgram.Show("pm_Left/p_PetShop"));
        Assert.Equal(4, Game.Pets.Count);
    }

    [Fact]
    public void G6_NameOfOneCharacterDoesNothing_BackReturnsToTheShop_OkAddsThePet()
    {
        Run("press Menu/bn_PetShop", "press " + Shop + "li_Pug/btn_Panel", "wait 1");
        // The name field opens prefilled with a capitalised word.
        Assert.Matches("text=\"[A-Z][a-z]+\"", HostProgram.Show("PopupPetName/ps_Panel/tf_PetName"));
        // A one-letter name leaves the popup shown and adds no pet.
        Run("type PopupPetName/ps_Panel/tf_PetName R", "press PopupPetName/ps_Panel/btn_Ok", "wait 1");
        Assert.Equal(PopupPetNameScript.PopupState.Show, GameLogic.PopupPetName.State);
        Assert.Empty(Game.Pets);
        // Back returns to the shop with Pug still listed; a three-letter name then succeeds.
        Run("press PopupPetName/ps_Panel/btn_Back", "wait 1");
        Assert.Contains("li_Pug", HostProgram.Show("pm_Left/p_PetShop"));
        Run("press " + Shop + "li_Pug/btn_Panel", "wait 1", "type PopupPetName/ps_Panel/tf_PetName Rex", "press PopupPetName/ps_Panel/btn_Ok", "wait 1");
        Assert.Equal("Rex", Assert.Single(Game.Pets).Name);
    }

    [Fact]
    public void G7_TapAPetOrItsHeadSelectsAndCentresIt_ADragScrolls()
    {
        Adopt("Pug", "Rex");
        PeeAndClean();
        // Tapping 400 400 after the reload hits nothing and leaves nothing selected.
        Run("pause", "resume", "wait 0.5", "tap 400 400");
        Assert.True(Game.SelectedNothing);
        float scroll = GameLogic.XPosition;
        Run("drag 300 400 400 400");
        // A 100-pixel drag to the right must move XPosition by 100 to 121.
        Assert.InRange(GameLogic.XPosition - scroll, 100f, 121f);
        var rex = Game.Pets[0].transform;
        // The tap lands 30 units above Rex's position. After three seconds he is selected and
        // centred, with x within 20 of zero.
        Run(At("tap", rex.position + new Vector3(0f, 30f, 0f)), "wait 3");
        Assert.False(Game.SelectedNothing);
        Assert.InRange(rex.position.x, -20f, 20f);
        // Deselect, drag back, then select through the right panel's head button; the same
        // centring must follow.
        Run("tap 400 400", "drag 400 400 300 400", "press pm_Right/p_Pets/Head_0/btn_Selector", "wait 3");
        Assert.False(Game.SelectedNothing);
        Assert.InRange(rex.position.x, -20f, 20f);
    }

    [Fact]
    public void G8_BuildAFoodBowlByDragAndABedByTap_PawsChargedOnDrop()
    {
        // 1000 paws and 20 experience; at 0 experience the next test finds the bed locked. The
        // bowl dropped by drag costs 100 (1000 to 900) and completes its construct mission.
        PlayOnSave(1000, 20);
        Run("press Menu/bn_Edit", "press " + Construct + "li_FoodBasic/btn", "wait 1");
        var cell = FreeCell(1);
        Run(At("drag", HostProgram.Find("MoveIcon").transform.position, cell.transform.position), "wait 0.5");
        Assert.IsType<FoodBowl_BasicEO>(cell.EnvironmentObject);
        Assert.Equal(900, Game.Paws);
        Assert.True(GameLogic.MissionManager[MissionType.Construct_FoodBowlBasic].IsDone);
        // The bed built by a tap at 400 300 costs 225 (900 to 675), and four cells then hold a
        // Bed_BasicEO.
        Run("press Menu/bn_Edit", "press " + Construct + "li_BedBasic/btn", "wait 1", "tap 400 300", "wait 0.5");
        Assert.Equal(4, Grid.Instance.Columns.SelectMany(c => c.Cells).Count(c => c.EnvironmentObject is Bed_BasicEO));
        Assert.Equal(675, Game.Paws);
    }

    [Fact]
    public void G8_LockedItemByLevel_DropOnAnOccupiedCellDiscards_TooFewPawsRefuses()
    {
        // At 0 experience with 100 paws, the bed's button is disabled.
        PlayOnSave(100, 0);
        Run("press Menu/bn_Edit", "wait 0.2");
        Assert.Contains("btn (0,0) disabled", HostProgram.Show(Construct + "li_BedBasic"));
        Run("press " + Construct + "li_FoodBasic/btn", "wait 1");
        // Dropping on cell (2,1), which holds a wall obstacle, leaves the obstacle in place,
        // builds no bowl and charges nothing.
        Run(At("drag", HostProgram.Find("MoveIcon").transform.position, CellAt(2, 1).transform.position), "wait 0.5");
        Assert.IsType<Obstacle_EO>(CellAt(2, 1).EnvironmentObject);
        Assert.DoesNotContain("FoodBasic", HostProgram.Show("Grid"));
        Assert.Equal(100, Game.Paws);
        // A tap build spends all 100 paws. A further try at 0 paws plays the error sound and shows
        // the paws popup, and the grid dump still holds exactly one FoodBasic.
        Run("press Menu/bn_Edit", "press " + Construct + "li_FoodBasic/btn", "wait 1", "tap 400 300", "wait 0.5");
        Assert.Equal(0, Game.Paws);
        Run("press Menu/bn_Edit", "press " + Construct + "li_FoodBasic/btn");
        Assert.True(ErrorAndPawsPopup());
        Assert.Equal(1, HostProgram.Show("Grid").Split("FoodBasic").Length - 1);
    }

    [Fact]
    public void G9_SelectedObjectMovesAndIsRemoved_ABedIsRepairedAndABowlFilledForCoins()
    {
        PlayOnSave(0, 0, new EOMemento(EOType.WaterBowl_Basic, 1, 3, 100f), new EOMemento(EOType.Bed_Basic, 0, 1, 0f), new EOMemento(EOType.FoodBowl_Basic, 1, 0, 0f));
        var water = (WaterBowl_BasicEO)CellAt(1, 3).EnvironmentObject;
        var cell = FreeCell(-1);
        EditCell(CellAt(1, 3), "li_Move");
        Run("wait 1", At("drag", water.transform.position, cell.transform.position), "wait 0.5");
        // Moving keeps the same object on the new cell, frees the old cell and costs nothing.
        Assert.Same(water, cell.EnvironmentObject);
        Assert.NotSame(water, CellAt(1, 3).EnvironmentObject);
        Assert.Equal(0, Game.Paws);
        EditCell(cell, "li_Remove");
        Run("wait 1.5");
        // Unity's overloaded == reports a destroyed object as null, so this passes once removal
        // finishes.
        Assert.True(water == null);
        var bed = (Bed_BasicEO)CellAt(0, 1).EnvironmentObject;
        EditCell(CellAt(0, 1), "li_Repair");
        Run("wait 3");
        // Within three seconds, Repair brings the bed to between 90 and FullQuantity.
        Assert.InRange(bed.Quantity, 90f, bed.FullQuantity);
        var food = (FoodBowl_BasicEO)CellAt(1, 0).EnvironmentObject;
        EditCell(CellAt(1, 0), "li_Fill");
        // Right after Fill, the edit panel offers no Repair item. Two seconds later the bowl is
        // full and coins lie on the ground.
        Assert.DoesNotContain("li_Repair", HostProgram.Show("pm_Left/p_Edit"));
        Run("wait 2");
        Assert.Equal(food.FullQuantity, food.Quantity);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Paw"));
    }

    [Fact]
    public void G9_RemovingWallObstaclesCostsPaws_AClearedColumnGrowsTheGrid_TooFewPawsRefuses()
    {
        // 28 paws exactly cover removing the four obstacles of column 2, leaving 0.
        PlayOnSave(28, 0);
        for (int i = 0; i < 4; i++)
        {
            EditCell(CellAt(2, i), "li_Remove");
            Run("wait 1.5");
        }
        Assert.Equal(0, Game.Paws);
        // Clearing that column grows the grid to eight columns, with column 4 all boundary
        // obstacles. Removing a column 3 obstacle with no paws is refused and the obstacle stays.
        Assert.Equal(8, Grid.Instance.Columns.Count);
        Assert.All(Grid.Instance.Columns[4].Cells, c => Assert.True(((Obstacle_EO)c.EnvironmentObject).IsBoundaryObstacle));
        EditCell(CellAt(3, 0), "li_Remove");
        Assert.True(ErrorAndPawsPopup());
        Assert.IsType<Obstacle_EO>(CellAt(3, 0).EnvironmentObject);
    }
}
