/*
 * Moves a single animated pointer sprite onto whichever tutorial target currently needs attention,
 * and hides it once the related mission or action is complete. Update walks several independent
 * state tracks in a fixed priority: coins, then the main pet, bowl and obstacle chain, then bowl
 * refilling, then missions, then pee and poo. The first step that returns true owns the pointer
 * for that frame. Each step checks GameLogic mission progress and UI panel names to decide whether
 * to advance its own state, fall back to an earlier one or place the pointer. Five of the six
 * tracks are saved and restored as integers through the memento methods.
 */
using UnityEngine;
using FrozenFramework.Patterns;

public class Finger : MonoBehaviour, IOriginator
{
    /// <summary>
    /// The child PackedSprite that is shown, hidden and animated. It is found by name in Start, so
    /// every step assumes Start has already run.
    /// </summary>
    private PackedSprite _sprite;
    /// <summary>
    /// Seconds left before the mission button hint shows again. DoDoneMissionAfter resets it to 15,
    /// and DoMission counts it down only while a mission alert exists. It is not saved in the
    /// memento.
    /// </summary>
    private float _waitMission;
	
    /// <summary>
    /// Each track starts at its zero-valued member, so a new pointer begins at OverCoin, OverBowl,
    /// OverPet, DoMission, OverPee and OverPoo.
    /// </summary>
    private MissionState MyMissionState { get; set; }
    private PeeState MyPeeState { get; set; }
    private PooState MyPooState { get; set; }
    private CoinState MyCoinState { get; set; }
    private FillState MyFillState { get; set; }
    private GameState MyGameState { get; set; }

    void Start()
    {
        // Registers this instance so other code can reach it through GameLogic.Finger.
        GameLogic.Finger = this;
        _sprite = this.transform.FindChild("Sprite").GetComponent<PackedSprite>();
    }

    void Update()
    {
        // A step returns true to claim the pointer for this frame, which skips every
        // lower-priority step; false lets the next track try. Any exception thrown by a step is
        // caught below and ends this frame's pass.
        try
        {
            if (MyCoinState == CoinState.OverCoin)
            {
                if (OverCoin())
                    return;
            }
            // The main chain runs OverPet, OverConstruct, OverBasicFood, OverObstacle, OverRemove,
            // then Done, and each step advances the state itself.
            switch (MyGameState)
            {
                case GameState.OverPet:
                    if (OverPet())
                        return;
                    break;
                case GameState.OverConstruct:
                    if (OverConstruct())
                        return;
                    break;
                case GameState.OverBasicFood:
                    if (OverBasicFood())
                        return;
                    break;
                case GameState.OverObstacle:
                    if (OverObstacle())
                        return;
                    break;
                case GameState.OverRemove:
                    if (OverRemove())
                        return;
                    break;
            }
            // The refill hint runs whenever the main chain did not claim the frame. It can
            // therefore appear between main steps, for example while OverConstruct returns false
            // for lack of paws.
            switch (MyFillState)
            {
                case FillState.OverBowl:
                    if (OverBowl())
                        return;
                    break;
                case FillState.OverFill:
                    if (OverFill())
                        return;
                    break;
            }
            switch (MyMissionState)
            {
                case MissionState.DoMission:
                    if (DoMission())
                        return;
                    break;
                case MissionState.DoDoneMission:
                    if (DoDoneMission())
                        return;
                    break;
                case MissionState.DoDoneMissionAfter:
                    if (DoDoneMissionAfter())
                        return;
                    break;
            }
            // Pee and poo hints run only after the whole main chain has reached Done.
            if (MyGameState == GameState.Done)
            {
                if (MyPeeState == PeeState.OverPee)
                {
                    if (OverPee())
                        return;
                }
                if (MyPooState == PooState.OverPoo)
                {
                    if (OverPoo())
                        return;
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Hides the pointer if it is showing. Steps call it before changing their state or when their
    /// target is missing.
    /// </summary>
    public void Disable()
    {
        if (_sprite.gameObject.activeInHierarchy)
            _sprite.gameObject.SetActive(false);
    }

    /// <summary>
    /// Finishes once the Pick_Coins_0 mission has counted at least one coin, then returns false so
    /// other tracks can use the same frame.
    /// </summary>
    private bool OverCoin()
    {
        if (GameLogic.MissionManager[MissionType.Pick_Coins_0].CurrentValue > 0)
        {
            Disable();
            MyCoinState = CoinState.Done;
            return false;
        }

        GameObject[] paws = GameObject.FindGameObjectsWithTag("Paw");
        foreach (GameObject paw in paws)
        {
            // Only paws whose parent is the grid transform count. With no such paw the step
            // returns false and leaves the pointer as it was.
            if (paw.transform.parent == Grid.Instance.transform)
            {
                // The first frame shows the sprite; later frames replay the Finger animation
                // whenever it has stopped, so it loops while the target stays. The same pattern
                // repeats in the other steps.
                if (!_sprite.gameObject.activeInHierarchy)
                    _sprite.gameObject.SetActive(true);
                else
                {
                    if (!_sprite.IsAnimating())
                        _sprite.animation.Play("Finger");
                }

                // Places the pointer a fixed height above the paw, using the same rotation as the
                // other grid-object hints.
                transform.position = paw.transform.position + new Vector3(0, 33.333333f, 0);
                transform.rotation = Quaternion.Euler(0f, 0f, 180f);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same shape as OverCoin, but finished by the Collect_Pee_0 mission's IsDone and aimed at an
    /// object tagged Pee.
    /// </summary>
    private bool OverPee()
    {
        if (GameLogic.MissionManager[MissionType.Collect_Pee_0].IsDone)
        {
            Disable();
            MyPeeState = PeeState.Done;
            return false;
        }
        // FindGameObjectWithTag returns one match or null, so with several pee objects only one is
        // marked.
        GameObject pee = GameObject.FindGameObjectWithTag("Pee");
        if (pee != null)
        {
            if (!_sprite.gameObject.activeInHierarchy)
                _sprite.gameObject.SetActive(true);
            else
            {
                if (!_sprite.IsAnimating())
                    _sprite.animation.Play("Finger");
            }

            transform.position = pee.transform.position + new Vector3(0, 33.333333f, 0);
            transform.rotation = Quaternion.Euler(0f, 0f, 180f);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Mirrors OverPee for the Collect_Poo_0 mission and the Poo tag.
    /// </summary>
    private bool OverPoo()
    {
        if (GameLogic.MissionManager[MissionType.Collect_Poo_0].IsDone)
        {
            Disable();
            MyPooState = PooState.Done;
            return false;
        }
        GameObject poo = GameObject.FindGameObjectWithTag("Poo");
        if (poo != null)
        {
            if (!_sprite.gameObject.activeInHierarchy)
                _sprite.gameObject.SetActive(true);
            else
            {
                if (!_sprite.IsAnimating())
                    _sprite.animation.Play("Finger");
            }

            transform.position = poo.transform.position + new Vector3(0, 33.333333f, 0);
            transform.rotation = Quaternion.Euler(0f, 0f, 180f);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Once a basic food bowl is selected, the track moves to OverFill and returns true, ending
    /// this frame's pass.
    /// </summary>
    private bool OverBowl()
    {
        var bowlEO = GameLogic.Instance.SelectedEO.EO as FoodBowl_BasicEO;
        if (bowlEO != null)
        {
            Disable();
            MyFillState = FillState.OverFill;
            return true;
        }
        // Scans columns, then cells, and points at the first quantity-bearing object below 0.01.
        // An empty bowl found earlier in column order therefore wins.
        foreach (Column column in Grid.Instance.Columns)
        {
            foreach (Cell cell in column.Cells)
            {
                if (cell.EnvironmentObject != null &&
                    cell.EnvironmentObject is IQuantity &&
                    (cell.EnvironmentObject as IQuantity).Quantity < 0.01f)
                {
                    IEnvironmentObject envObject = cell.EnvironmentObject;
                    if (!_sprite.gameObject.activeInHierarchy)
                        _sprite.gameObject.SetActive(true);
                    else
                    {
                        if (!_sprite.IsAnimating())
                            _sprite.animation.Play("Finger");
                    }
                    transform.rotation = Quaternion.Euler(0f, 0f, 180f);
                    // The height offset is half the object's grid height times 50. For a
                    // SpaceCellsUsedInGrid[1] of 3, this is 1.5 * 50 = 75 above the object's
                    // position.
                    transform.position = envObject.MyTransform.position + new Vector3(0, (envObject.SpaceCellsUsedInGrid[1] / 2f) * 50, 0);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Finishes when Fill_Food_0 has a value above zero.
    /// </summary>
    private bool OverFill()
    {
        if (GameLogic.MissionManager[MissionType.Fill_Food_0].CurrentValue > 0)
        {
            Disable();
            MyFillState = FillState.Done;
            return false;
        }
        Transform panel = GameLogic.Instance.LeftPanel.transform.FindChild("p_Edit");
        // Without the edit panel or a quantity-bearing selection, the track falls back to OverBowl
        // so the bowl is pointed at again next frame.
        if (panel == null || GameLogic.Instance.SelectedEO.EO == null || !(GameLogic.Instance.SelectedEO.EO is IQuantity))
        {
            Disable();
            MyFillState = FillState.OverBowl;
            return false;
        }
        UIScrollList scrollList = panel.FindChild("sl_Scroll").GetComponent<UIScrollList>();
        // The refill entry is the third scroll item. If the edit panel is not current or that item
        // is inactive, the track also falls back to OverBowl.
        if (GameLogic.PanelsScript.CurrentPanelName != "p_Edit" ||
            !scrollList.GetItem(2).gameObject.activeInHierarchy)
        {
            Disable();
            MyFillState = FillState.OverBowl;
            return false;
        }
        if (!_sprite.gameObject.activeInHierarchy)
            _sprite.gameObject.SetActive(true);
        else
        {
            if (!_sprite.IsAnimating())
                _sprite.animation.Play("Finger");
        }

        transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        // Sits 110 units to the right of the list item with z lowered by 20, rotated 90 degrees;
        // the other list-item hints use the same placement.
        transform.position = scrollList.GetItem(2).transform.position + new Vector3(110, 0, -20);
        return true;
    }

    /// <summary>
    /// Advances to OverConstruct as soon as a pet exists, the pet name popup is not hidden or the
    /// pet shop panel is open. It still returns true, so nothing else runs that frame.
    /// </summary>
    private bool OverPet()
    {
        if (GameLogic.Instance.Pets.Count != 0 || GameLogic.PopupPetName.State != PopupPetNameScript.PopupState.Hide ||
            GameLogic.Instance.LeftPanel.CurrentPanel.name == "p_PetShop")
        {
            Disable();
            MyGameState = GameState.OverConstruct;
            return true;
        }

        // This step turns on the pet shop alert and plays the Finger animation on every frame it
        // is shown.
        if (!_sprite.gameObject.activeInHierarchy)
            _sprite.gameObject.SetActive(true);
        GameLogic.PanelsScript.ShowPetShopAlert(true);
        transform.position = GameObject.Find("bn_PetShop").transform.position + new Vector3(30, 15, 0);
        transform.rotation = Quaternion.Euler(0f, 0f, 120f);
        _sprite.animation.Play("Finger");
        return true;
    }

    /// <summary>
    /// Returns false without touching the pointer while the edit button is missing or the player
    /// has fewer paws than the basic food bowl costs. This lets the refill and mission tracks run.
    /// </summary>
    private bool OverConstruct()
    {
        if (GameObject.Find("bn_Edit") == null || (Constants.MenuItemConfig[MenuItemType.ConstructFoodBowlBasic].Price > GameLogic.Instance.Paws))
            return false;

        Vector3 targetPosition = GameObject.Find("bn_Edit").transform.position + new Vector3(30, 15, 0);
        // Moves and replays only when hidden or displaced, so the animation is not restarted each
        // frame.
        if (!_sprite.gameObject.activeInHierarchy || transform.position != targetPosition)
        {
            _sprite.gameObject.SetActive(true);
            GameLogic.PanelsScript.ShowConstructAlert(true);
            transform.position = targetPosition;
            transform.rotation = Quaternion.Euler(0f, 0f, 120f);
            _sprite.animation.Play("Finger");
        }
        // Opening the construct panel hides the pointer and advances to OverBasicFood, but the
        // step still claims this frame.
        if (GameLogic.PanelsScript.CurrentPanelName == "p_Construct")
        {
            Disable();
            MyGameState = GameState.OverBasicFood;
        }
        return true;
    }

    private bool OverBasicFood()
    {
        // Advances to OverObstacle once the Construct_FoodBowlBasic mission is done.
        if (GameLogic.MissionManager[MissionType.Construct_FoodBowlBasic].IsDone)
        {
            Disable();
            MyGameState = GameState.OverObstacle;
            return true;
        }
        // In edit mode the pointer is hidden yet true is returned, so no other hint appears while
        // the player places the bowl.
        if (GameLogic.Instance.IsEditMode)
        {
            Disable();
            return true;
        }
        Transform panel = GameLogic.Instance.LeftPanel.transform.FindChild("p_Construct");
        if (panel == null || !panel.gameObject.activeInHierarchy)
        {
            Disable();
            return false;
        }
        UIScrollList scrollList = panel.FindChild("sl_Scroll").GetComponent<UIScrollList>();
        // The basic bowl is the first construct list entry. The pointer shows only while that
        // panel is current and the entry is active.
        if (GameLogic.PanelsScript.CurrentPanelName != "p_Construct" || !scrollList.GetItem(0).gameObject.activeInHierarchy)
        {
            Disable();
            return false;
        }
        if (!_sprite.gameObject.activeInHierarchy)
            _sprite.gameObject.SetActive(true);
        else
        {
            if (!_sprite.IsAnimating())
                _sprite.animation.Play("Finger");
        }

        transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        transform.position = scrollList.GetItem(0).transform.position + new Vector3(110, 0, -20);
        return true;
    }

    private bool OverObstacle()
    {
        // Below 5 paws the step returns false and the lower tracks may run.
        if (GameLogic.Instance.Paws < 5)
            return false;
        // The obstacle is whatever occupies cell 0 of column 2 in the grid.
        IEnvironmentObject envObject = Grid.Instance.Columns[2].Cells[0].EnvironmentObject;
        // Completing the removal mission or selecting that object moves on to OverRemove.
        if (GameLogic.MissionManager[MissionType.Remove_WallObstacle].IsDone ||
            (envObject != null && GameLogic.Instance.SelectedEO.EO == envObject))
        {
            Disable();
            MyGameState = GameState.OverRemove;
            return true;
        }
        // An empty target cell hides the pointer and passes the frame on.
        if (envObject == null)
        {
            Disable();
            return false;
        }
        
        if (!_sprite.gameObject.activeInHierarchy)
            _sprite.gameObject.SetActive(true);
        else
        {
            if (!_sprite.IsAnimating())
                _sprite.animation.Play("Finger");
        }

        transform.rotation = Quaternion.Euler(0f, 0f, 180f);
        transform.position = envObject.MyTransform.position + new Vector3(0, 50, -20);
        return true;
    }

    private bool OverRemove()
    {
        // Reaching Done here is what unlocks the pee and poo hints in Update.
        if (GameLogic.MissionManager[MissionType.Remove_WallObstacle].IsDone)
        {
            Disable();
            MyGameState = GameState.Done;
            return true;
        }
        Transform panel = GameLogic.Instance.LeftPanel.transform.FindChild("p_Edit");
        // The pointer shows only while a boundary obstacle is selected, the edit panel is current
        // and its first item is active. Otherwise it hides and returns false without changing
        // state.
        if (panel == null || GameLogic.Instance.SelectedEO.EO == null ||
            !(GameLogic.Instance.SelectedEO.EO is IBoundaryObstacle))
        {
            Disable();
            return false;
        }
        UIScrollList scrollList = panel.FindChild("sl_Scroll").GetComponent<UIScrollList>();
        if (GameLogic.PanelsScript.CurrentPanelName != "p_Edit" ||
            !scrollList.GetItem(0).gameObject.activeInHierarchy)
        {
            Disable();
            return false;
        }
        if (!_sprite.gameObject.activeInHierarchy)
            _sprite.gameObject.SetActive(true);
        else
        {
            if (!_sprite.IsAnimating())
                _sprite.animation.Play("Finger");
        }

        transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        transform.position = scrollList.GetItem(0).transform.position + new Vector3(110, 0, -20);
        return true;
    }

    /// <summary>
    /// Points at the mission button while a mission alert is pending. Once the alert is gone and
    /// the mission panel is open, the track moves to DoDoneMission.
    /// </summary>
    private bool DoMission()
    {
        if (!GameLogic.PanelsScript.HasMissionAlert)
        {
            if (GameLogic.PanelsScript.CurrentPanelName == "p_Mission")
            {
                MyMissionState = MissionState.DoDoneMission;
                return true;
            }
            return false;
        }
        // If the alert exists but the button is not found, the frame is still claimed and the
        // pointer is left unchanged.
        if (GameObject.Find("bn_Mission") == null)
            return true;
        // Each frame subtracts its deltaTime from 15, so at 60 frames per second roughly 900
        // frames pass before the pointer returns. During the wait, lower tracks, including pee and
        // poo, do not run.
        if (_waitMission > 0)
        {
            _waitMission -= Time.deltaTime;
            return true;
        }
        Vector3 targetPosition = GameObject.Find("bn_Mission").transform.position + new Vector3(30, 15, 0);
        if (!_sprite.gameObject.activeInHierarchy || transform.position != targetPosition)
        {
            _sprite.gameObject.SetActive(true);
            transform.position = targetPosition;
            transform.rotation = Quaternion.Euler(0f, 0f, 120f);
            _sprite.animation.Play("Finger");
        }
        return true;
    }

    private bool DoDoneMission()
    {
        // Searches for any mission that is both done and visible.
        bool hasDone = false;
        foreach (var mission in GameLogic.MissionManager)
        {
            if (mission.IsDone && mission.IsVisible)
            {
                hasDone = true;
                break;
            }
        }
        // With nothing left to claim, the track moves to DoDoneMissionAfter.
        if (!hasDone)
        {
            MyMissionState = MissionState.DoDoneMissionAfter;
            Disable();
            return true;
        }

        Transform panel = GameLogic.Instance.LeftPanel.transform.FindChild("p_Mission");
        UIScrollList scrollList = panel.FindChild("sl_Scroll").GetComponent<UIScrollList>();
        // Leaving the mission panel, or its first entry becoming inactive, sends the track back to
        // DoMission.
        if (GameLogic.PanelsScript.CurrentPanelName != "p_Mission" ||
            !scrollList.GetItem(0).gameObject.activeInHierarchy)
        {
            MyMissionState = MissionState.DoMission;
            Disable();
            return true;
        }
        
        if (!_sprite.gameObject.activeInHierarchy)
            _sprite.gameObject.SetActive(true);
        else
        {
            if (!_sprite.IsAnimating())
                _sprite.animation.Play("Finger");
        }

        transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        transform.position = scrollList.GetItem(0).transform.position + new Vector3(110, 0, -20);
        return true;
    }

    private bool DoDoneMissionAfter()
    {
        // Resets the delay to 15 seconds on every frame the mission panel stays open, so the
        // countdown starts only after the panel closes. The track then returns to DoMission.
        _waitMission = 15f;
        if (GameLogic.PanelsScript.CurrentPanelName == "p_Mission")
            return false;
        MyMissionState = MissionState.DoMission;
        return true;
    }

    #region IOriginator ------------------------------------------------------

    public void SetMemento(IMemento memento)
    {
        // The cast means any other IMemento type throws InvalidCastException. Only five tracks are
        // restored; MyMissionState and _waitMission keep their current values.
        var fingerMemento = (FingerMemento)memento;
        MyPeeState = (PeeState)fingerMemento.PeeState;
        MyPooState = (PooState)fingerMemento.PooState;
        MyCoinState = (CoinState)fingerMemento.CoinState;
        MyFillState = (FillState)fingerMemento.FillState;
        MyGameState = (GameState)fingerMemento.GameState;
    }

    public IMemento CreateMemento()
    {
        // Stores each state as its integer value, in the order pee, poo, coin, fill, game,
        // matching the fields SetMemento reads back.
        return new FingerMemento((int)MyPeeState, (int)MyPooState, (int)MyCoinState, (int)MyFillState, (int)MyGameState);
    }

    #endregion


    private enum CoinState
    {
        OverCoin = 0,
        Done = 1
    }

    private enum FillState
    {
        OverBowl = 0,
        OverFill = 1,
        Done = 2
    }

    /// <summary>
    /// The explicit numbers are what CreateMemento saves, so changing them changes how saved
    /// progress is restored.
    /// </summary>
    private enum GameState
    {
        OverPet = 0,
        OverConstruct = 3,
        OverBasicFood = 4,
        OverObstacle = 5,
        OverRemove = 6,
        Done = 9
    }

    private enum MissionState
    {
        DoMission = 0,
        DoDoneMission = 1,
        DoDoneMissionAfter = 2
    }

    private enum PeeState
    {
        OverPee = 0,
        Done = 1
    }

    private enum PooState
    {
        OverPoo = 0,
        Done = 1
    }
}
