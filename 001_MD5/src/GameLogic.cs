/*
 * Runs the main game scene as a singleton MonoBehaviour. It turns touch gestures into camera
 * panning, object placement, object selection and pet selection on the grid, and each frame
 * advances camera scrolling, the queued paw and XP rewards, and the listeners of the shared
 * horizontal offset. Placement is a small state machine: ConstructItem or MoveEvent set the
 * inserting flags and ToInsert, DraggingTo previews the target cells, and DraggedTo or
 * CancelMoving commits or rolls back and clears the flags. State is kept as a memento:
 * CreateMemento snapshots and tears down the grid and pets, SaveGame stores it as base64 in
 * PlayerPrefs, and LoadGame restores it on the first Update after Start or a resume. Coroutines
 * started in Start repeat on timers to upload saves and scores, collect friend coins and show ads.
 */
using FrozenFramework.Audio.GUI;
using FrozenFramework.Patterns;
using FrozenFramework.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameLogic : MonoBehaviour, IOriginator
{
    public static Publishers Publishers = new Publishers();
    /// <summary>
    /// Shared horizontal camera offset in world units. Drags, the centering step in Update and
    /// inertial speed all change it, and every registered IXPositionUpdate is called each frame to
    /// react to it.
    /// </summary>
    public static float XPosition = 0;
    public static float OffsetY { get; set; }
    /// <summary>
    /// Filled only through AttachXPositionUpdate; Update calls XPositionUpdate on each entry every
    /// frame.
    /// </summary>
    private static IList<IXPositionUpdate> XPositionUpdates = new List<IXPositionUpdate>();
    public static void AttachXPositionUpdate(IXPositionUpdate xPositionUpdate)
    {
        XPositionUpdates.Add(xPositionUpdate);
    }

    /// <summary>
    /// Deceleration in units per second squared that Update applies to _speed until it reaches
    /// zero.
    /// </summary>
    private float _acc = 5000;
    /// <summary>
    /// World width of one grid column, used to turn column indices into the bounds that XPosition
    /// is clamped to.
    /// </summary>
    private float _camFactor = 100;
    private bool _isQuit;
    private GameObject _tipToInsert;
    private IList<GameObject> _heads;
    private PawTradeType PawTradeTypeToInsert { get; set; }
    private bool _loadCreateGameNextUpdate;
    /// <summary>
    /// Inertial scroll velocity. Update moves it toward zero by _acc per second and snaps it to
    /// zero once it is smaller than one frame's decay.
    /// </summary>
    private float _speed;
    /// <summary>
    /// Tap cooldown in seconds. Update counts it down, and while it is positive, taps do not commit
    /// an insertion, select grid objects or clear the selection. Insert, move and pet actions set
    /// it to 0.5 or 1.
    /// </summary>
    public float _waitToTap;
    /// <summary>
    /// True while an object follows the finger to be placed, whether it is newly bought or an
    /// existing object being moved.
    /// </summary>
    private bool _isInserting;
    /// <summary>
    /// Mission event reported to MissionManager when a bought object is placed; it is only set by
    /// ConstructItem and is cleared when the insertion ends.
    /// </summary>
    private MissionEventType? _isInsertingMissionEventType;
    /// <summary>
    /// Distinguishes moving an existing object, which is free and can be rolled back, from placing
    /// a new one, which must be paid for through PawTradeManager.Buy.
    /// </summary>
    private bool _isMoving;
    /// <summary>
    /// Cells the moved object occupied before MoveEvent, kept so CancelMoving can put it back
    /// exactly where it was.
    /// </summary>
    private IList<Cell> _cellsUsedByMovingEO;
    private GameObject _toInsert;
    /// <summary>
    /// The object being placed or moved. Every assignment, including null, plays the drag-start
    /// sound.
    /// </summary>
    private GameObject ToInsert
    {
        get { return _toInsert; }
        set { _toInsert = value; SoundManager.ConstructStartDrag_FX.PlayFX(); }
    }
    public IList<GameObject> Heads
    {
        get
        {
            if (_heads == null) { _heads = new List<GameObject>(); }
            return _heads;
        }
    }
    /// <summary>
    /// Shared achievement progress: Start calls Init, each friend-coin cycle calls Push, and
    /// SaveGame calls Save.
    /// </summary>
    public static AchievementIncrementalHelper AchievementIncrementalHelper = new AchievementIncrementalHelper();

    #region Managers

    private TimeManager _timeManger;
    /// <summary>
    /// Created lazily on first access. SetMemento and CreateMemento pass it the pet count and
    /// names.
    /// </summary>
    public TimeManager TimeManager
    {
        get
        {
            if (_timeManger == null) { _timeManger = new TimeManager(); }
            return _timeManger;
        }
    }

    #region Is members static
    /// <summary>
    /// These static script references are assigned from outside this class. IsPopupMode, the tap
    /// handlers and the event methods dereference them without null checks, so they need to be set
    /// before input arrives.
    /// </summary>
    public static EditScript EditScript { get; set; }
    public static FeedbackScript FeedbackScript { get; set; }
    public static PopupPawsScript PopupPaws { get; set; }
    public static PopupPetNameScript PopupPetName { get; set; }
    public static PopupTextScript PopupText { get; set; }
    public static RankingScript RankingScript { get; set; }
    public static Finger Finger { get; set; }
    public static MoveIcon MoveIcon { get; set; }
    #endregion


    #endregion

    public static GameLogic Instance { get; private set; }
    public SelectedEO SelectedEO { get; private set; }
    public Pet SelectedPet { get; private set; }
    /// <summary>
    /// Covers moving, inserting, or having a grid object selected. It reads SelectedEO, which
    /// exists only after Start.
    /// </summary>
    public bool IsEditMode
    {
        get
        {
            return _isMoving || _isInserting || SelectedEO.IsSeleceted;
        }
    }
    public bool SelectedNothing { get; set; }
    public static PanelsScript PanelsScript { get; set; }
    public static OptionsScript OptionsScript { get; set; }
    public static LevelUpEffect LevelUpEffect { get; set; }
    /// <summary>
    /// Highest current level among the pets. With no pets it returns int.MinValue.
    /// </summary>
    public int MaxPetLevel
    {
        get
        {
            int maxLevel = int.MinValue;
            foreach (Pet pet in Pets)
            {
                if (pet.Level.CurrentLevel > maxLevel) { maxLevel = pet.Level.CurrentLevel; }
            }
            return maxLevel;
        }
    }

    #region Is Private

    /// <summary>
    /// Created on first access and shared by every instance, because it is static.
    /// </summary>
    private static SoundManager _soundManager;
    public static SoundManager SoundManager
    {
        get
        {
            if (_soundManager == null) { _soundManager = new SoundManager(); }
            return _soundManager;
        }
    }

    #endregion

    #region Is Public

    private IList<Pet> _pets;
    public IList<Pet> Pets
    {
        get
        {
            if (_pets == null) { _pets = new List<Pet>(); }
            return _pets;
        }
    }
    public PawTradeManager PawTradeManager = new PawTradeManager();

    /// <summary>
    /// Found by scene object name "pm_Left" on first access and cached afterwards.
    /// </summary>
    private UIPanelManager _leftPanel;
    public UIPanelManager LeftPanel
    {
        get
        {
            if (_leftPanel == null) { _leftPanel = GameObject.Find("pm_Left").GetComponent<UIPanelManager>(); }
            return _leftPanel;
        }
    }

    private UIPanelManager _rightPanel;
    public UIPanelManager RightPanel
    {
        get
        {
            if (_rightPanel == null) { _rightPanel = GameObject.Find("pm_Right").GetComponent<UIPanelManager>(); }
            return _rightPanel;
        }
    }

    /// <summary>
    /// World X of the left edge of the usable play area. With ScreenWidth 1280, this is -640+90 =
    /// -550, or -273 when a left panel other than "p_NotPanel" is open.
    /// </summary>
    public float LeftXReservedSpace
    {
        get
        {
            if (LeftPanel.CurrentPanel.name != "p_NotPanel")
            {
                return -GameManager.ScreenWidth / 2 + 90 + 277; // pets area + camera slideover width
            }
            else
            {
                return -GameManager.ScreenWidth / 2 + 90; // pets area
            }
        }
    }
    /// <summary>
    /// With ScreenWidth 1280, this is 640-90-2 = 548. Positions at or beyond it fall into the right
    /// strip that InRightReservedSpace examines.
    /// </summary>
    public float RightXReservedSpace { get { return GameManager.ScreenWidth / 2 - 90 - 2; } } // money ranking area + borda
    /// <summary>
    /// Taps at or above this Y, 20 units below the grid's own Y, are treated as the pet row rather
    /// than the grid.
    /// </summary>
    public float TopYReservedSpace { get { return Grid.Instance.transform.position.y - 20; } } // money ranking area


    /// <summary>
    /// True when any of the five popups is not hidden. While this is true, taps are ignored
    /// entirely and drags do not pan the camera.
    /// </summary>
    public static bool IsPopupMode
    {
        get
        {
            return PopupPaws.State != PopupPawsScript.PopupState.Hide ||
                   PopupPetName.State != PopupPetNameScript.PopupState.Hide ||
                   GameManager.PopupScript.State != PopupScript.PopupState.Hide ||
                   RankingScript.State != RankingScript.PopupState.Hide ||
                   PopupText.State != PopupTextScript.PopupState.Hide;
        }
    }
    #endregion
    #region Game State
    /// <summary>
    /// Each pet is worth 50 points per level and each finished mission 10. Two pets at levels 3 and
    /// 5 with 12 missions done give 150+250+120 = 520.
    /// </summary>
    public long MyScore
    {
        get
        {
            int score = 0;
            foreach (Pet pet in Pets)
            {
                score += pet.Level.CurrentLevel * 50;
            }
            score += MissionManager.DoneMissions * 10;
            return score;
        }
    }
    /// <summary>
    /// Running total of paws ever earned; only increases through the Paws setter and is saved and
    /// restored with the game.
    /// </summary>
    private long TotalPaws { get; set; }
    private int _paws;
    /// <summary>
    /// Only increases are reported: they are queued with Player.AddCoinsToSend and added to
    /// TotalPaws. Going from 100 to 130 queues 30, while spending leaves both untouched. SetMemento
    /// writes _paws directly, so a loaded balance is not counted as new earnings.
    /// </summary>
    public int Paws
    {
        get
        {
            return _paws;
        }
        set
        {
            var diff = value - _paws;
            if (diff > 0) { Player.AddCoinsToSend(diff); TotalPaws += diff; }
            _paws = value;
        }
    }
    #endregion

    private static MissionManager<MissionType, MissionEventType, RewardType> _missionManager;
    /// <summary>
    /// Built once, on first access, and configured so that a completed mission calls
    /// MissionAccomplished.
    /// </summary>
    public static MissionManager<MissionType, MissionEventType, RewardType> MissionManager
    {
        get
        {
            if (_missionManager == null)
            {
                _missionManager = new MissionManager<MissionType, MissionEventType, RewardType>();
                MissionManagerConfigurator.Configure(_missionManager, MissionAccomplished);
            }
            return _missionManager;
        }
    }
    public static void MissionAccomplished()
    {
        PanelsScript.ShowMissionAlert(true);
    }
    public Player Player = new Player();

    /// <summary>
    /// Loading the game is deferred to the first Update through _loadCreateGameNextUpdate. The
    /// save, ad and friend-coin coroutines each restart themselves, so each one is started only
    /// once here. Ads start only if the no-ads flag is unset, and game services only once the app
    /// has been opened more than once.
    /// </summary>
    private void Start()
    {
        Instance = this;
        SelectedEO = new SelectedEO();

        _tipToInsert = GameObject.Find("TipToInsert").gameObject;
        _tipToInsert.SetActive(false);

        Gesture.onDraggingE += Dragging;
        Gesture.onDraggingEndE += DraggingEnd;
        Gesture.onShortTapE += ShortTap;
        Gesture.onLongTapE += LongTap;

        _loadCreateGameNextUpdate = true;

        StartCoroutine(Save(true));

        if (FrozenPlayerPrefs.GetInt(PlayerPrefsKeys.HasNoAds.ToString(), 0) == 0)
        {
            StartCoroutine(Ads());
        }
        StartCoroutine(GetFriendCoinsAndPushAchievements());

        if (PlayerPrefs.GetInt(PlayerPrefsKeys.OpenCount.ToString(), 0) > 1) { StartPlayGameServices(); }

        AchievementIncrementalHelper.Init();
    }
    /// <summary>
    /// Does nothing when already signed in. Otherwise it sets toast placement, subscribes to the
    /// success event and starts authentication; the player id and name arrive through the handler
    /// below.
    /// </summary>
    public void StartPlayGameServices()
    {
        #region PlayServices
        if (!PlayGameServices.isSignedIn())
        {
            PlayGameServices.setAchievementToastSettings(GPGToastPlacement.top, 50);
            GPGManager.authenticationSucceededEvent += PlayGameServicesAuthenticationSucceededEvent;
            PlayGameServices.authenticate();
        }
        #endregion
    }
    private void PlayGameServicesAuthenticationSucceededEvent(string s)
    {
        Debug.Log("authenticationSucceededEvent: " + s);
        Instance.Player.GoogleId = s;
        StartCoroutine(LoadPlayerInfo());
    }
    /// <summary>
    /// Waits 5 seconds after authentication before reading the local player's name.
    /// </summary>
    IEnumerator LoadPlayerInfo()
    {
        yield return new WaitForSeconds(5);
        Instance.Player.PlayerName = PlayGameServices.getLocalPlayerInfo().name;
    }
    /// <summary>
    /// One cycle of the periodic upload. It asks for a review, waits 60 seconds the first time and
    /// 120 afterwards, submits MyScore when signed in, skips two frames, then saves to the server.
    /// The next cycle starts only inside the server callback, so uploads never overlap.
    /// </summary>
    IEnumerator Save(bool firstTime)
    {
        EtceteraAndroid.askForReview(1, 1, 12, Strings.Get(StringsKeys.Title_Rating),
                                              Strings.Get(StringsKeys.Desc_Rating).Replace("\\n", "\n"), false);

        yield return new WaitForSeconds(firstTime ? 60 : 120);

        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.submitScore("LEADERBOARD_ID_PLACEHOLDER", this.MyScore);
        }
        yield return null;
        yield return null;
        GameManager.QuaraLorServerSave(ht =>
        {
            int coins;
            // A numeric "c" entry is handed to RemoveCoinsToSend, and a string "mc" entry becomes
            // Player.MyCode. A null reply or missing keys change nothing, but the loop still
            // continues.
            if (ht != null && ht["c"] is string && Int32.TryParse((string)ht["c"], out coins)) { Player.RemoveCoinsToSend(coins); }
            if (ht != null && ht.ContainsKey("mc") && ht["mc"] is string) { Player.MyCode = ht["mc"] as string; }
            StartCoroutine(Save(false));
        });
    }
    /// <summary>
    /// One cycle of the friend-coin loop: it pushes achievement progress, waits 120 seconds, then
    /// requests friend coins. ParseFriendCoins starts the next cycle when it finishes.
    /// </summary>
    IEnumerator GetFriendCoinsAndPushAchievements()
    {
        // Push de Achievements:
        AchievementIncrementalHelper.Push();

        yield return new WaitForSeconds(120);
        GameManager.QuaraLorServerGetFriendCoins(ht => { StartCoroutine(ParseFriendCoins(ht)); });
    }
    /// <summary>
    /// Expects a "rewards" ArrayList of Hashtables with "Name" and "Coins". A null reply or a
    /// missing list skips straight to the next cycle.
    /// </summary>
    IEnumerator ParseFriendCoins(Hashtable ht)
    {
        if (ht != null && ht["rewards"] is ArrayList)
        {
            ArrayList list = (ArrayList)ht["rewards"];
            foreach (var obj in list)
            {
                if (obj is Hashtable)
                {
                    Hashtable hashtable = (Hashtable)obj;
                    string name = Convert.ToString(hashtable["Name"]);
                    int coins = Convert.ToInt32(hashtable["Coins"]);

                    // Only positive amounts are announced and credited. Coins go through the Paws
                    // setter, so they are also queued for upload and added to TotalPaws.
                    if (coins > 0)
                    {
                        string s = string.Format("{0} {1}", String.Format(Strings.Get(StringsKeys.Text_ReceivedCoins), coins),
                                                            String.Format(Strings.Get(StringsKeys.Text_From), name));
                        EtceteraAndroid.showToast(s, false);

                        Paws += coins;

                        SoundManager.Cash_FX.StopFX();
                        SoundManager.Cash_FX.PlayFX();
                    }
                    // Spaces toasts 3 seconds apart; this wait applies after every Hashtable
                    // entry, even those with zero coins.
                    yield return new WaitForSeconds(3);
                }
            }
        }
        StartCoroutine(GetFriendCoinsAndPushAchievements());
    }
    public static bool IsTablet
    {
        get
        {
            bool isTablet = false;
            isTablet |= AndroidMetrics.IsTablet();
            return isTablet;
        }
    }
    /// <summary>
    /// Shows a bottom banner after half a second, sized by IsTablet. It then alternates between
    /// caching one interstitial and requesting another, with waits that grow by 120 seconds each
    /// time. The first cache happens at 120 s, the request at 360 s, the next cache at 720 s.
    /// Errors from either call are ignored.
    /// </summary>
    IEnumerator Ads()
    {
        yield return new WaitForSeconds(0.5f);

        AdMob.createBanner(IsTablet ? AdMobBanner.MEDIUM_RECT : AdMobBanner.BANNER, AdMobLocation.BOTTOM_CENTER);

        float time = 120;
        // The no-ads flag is read again before each call and each loop, so buying a pet or
        // restoring a purchase stops the ads within one wait.
        while (FrozenPlayerPrefs.GetInt(PlayerPrefsKeys.HasNoAds.ToString(), 0) == 0)
        {
            yield return new WaitForSeconds(time);
            time += 120;

            try
            {
                if (FrozenPlayerPrefs.GetInt(PlayerPrefsKeys.HasNoAds.ToString(), 0) == 0) { Chartboost.cacheInterstitial(null); }
            }
            catch { }

            yield return new WaitForSeconds(time);
            time += 120;

            try
            {
                if (FrozenPlayerPrefs.GetInt(PlayerPrefsKeys.HasNoAds.ToString(), 0) == 0) { AdMob.requestInterstital("ADMOB_PHONE_INTERSTITIAL_ID", "ADMOB_TABLET_INTERSTITIAL_ID"); }
            }
            catch { }
        }
    }
    /// <summary>
    /// Clears every kind of selection: marks nothing selected, deselects the object, resets cell
    /// highlights and closes the panels.
    /// </summary>
    public void ResetSelection()
    {
        SelectedNothing = true;
        SelectedEO.Deselect();
        Grid.Instance.ResetCellsVisualState();
        PanelsScript.ForceFalse();
    }
    /// <summary>
    /// Retorna true se a posição wordPos esta na area reservada para a direita da tela.
    /// </summary>
    private bool InRightReservedSpace(Vector2 wordPos)
    {
        if (wordPos.x >= RightXReservedSpace) // pets area
        {
            // With the options panel open, the whole strip to the right is reserved. Otherwise
            // only bands are reserved: y at or below -202, y at or above -23, y at or above -108
            // when there are three pets, and everything when there are four. With one or two pets,
            // the middle band is playable.
            if (OptionsScript.SelectedPanel == "p_Options") { return true; }

            if (wordPos.y <= -202) { return true; }// moeda
            if (wordPos.y >= -23) { return true; } // pepper pot

            // Pets
            if (Pets.Count == 3 && wordPos.y >= -108) { return true; }
            if (Pets.Count == 4) { return true; }

        }
        return false;
    }
    /// <summary>
    /// A long tap is handled exactly like a short tap at the same position.
    /// </summary>
    private void LongTap(Tap tap)
    {
        ShortTap(tap.pos);
    }
    private void ShortTap(Vector2 pos)
    {
        // While any popup is open, taps are ignored, as are taps inside either reserved side area.
        if (IsPopupMode) { return; }

        Vector2 wordPos = Grid.ScreenToWorldPoint(pos);

        if (wordPos.x <= LeftXReservedSpace || InRightReservedSpace(wordPos)) { return; }

        // While inserting, a tap anywhere commits the object where it currently stands. The
        // transform position is shifted by (w/2-0.5)*100 in X and -(h/2-0.5)*50 in Y, the same
        // shift Update applies before calling DraggingTo, before being passed as a world point. A
        // 2x2 object moves 50 right and 25 down; a 1x1 object is not shifted.
        if (_isInserting && _waitToTap <= 0)
        {
            DisableTipToInsert();
            IEnvironmentObject eo = (IEnvironmentObject)ToInsert.GetComponent(typeof(IEnvironmentObject));
            var argPos = new Vector2(ToInsert.transform.position.x + ((eo.SpaceCellsUsedInGrid[0] / 2f) - 0.5f) * 100, ToInsert.transform.position.y + ((-eo.SpaceCellsUsedInGrid[1] / 2f) + 0.5f) * 50);
            DraggedTo(argPos, false);
        }
        else if (wordPos.y >= TopYReservedSpace && _waitToTap <= 0)
        {
            if (TrySelectPet(wordPos)) { return; }
            ResetSelection();
        }
        else
        {
            // Paws on screen get the tap first, and the first paw whose CheckTap claims it ends
            // the handling.
            GameObject[] pawsGameObjects = GameObject.FindGameObjectsWithTag("Paw");
            foreach (GameObject pawGameObject in pawsGameObjects)
            {
                Paw paw = pawGameObject.GetComponent<Paw>();
                if (paw.CheckTap(wordPos)) { return; }
            }
            // Grid taps are ignored during an insertion or cooldown. The cell is looked up from
            // the screen position with the screen flag set.
            if (Grid.Instance.GridBounds.Contains(wordPos) && !_isInserting && _waitToTap <= 0)
            {
                Cell cell = Grid.Instance.GetClosestCell(pos.x, pos.y, true);
                if (cell.EnvironmentObject != null)
                {
                    // Objects implementing ITapAction run their own action instead of being
                    // selected. Others are selected, their cells are highlighted and the edit
                    // panel opens.
                    if (cell.EnvironmentObject is ITapAction) { ((ITapAction)cell.EnvironmentObject).DoTapAction(); }
                    else
                    {
                        SelectedEO.Select(cell.EnvironmentObject);
                        Grid.Instance.ResetCellsVisualState();
                        foreach (Cell cUsed in SelectedEO.EO.CellsUsedInGrid) { cUsed.ChangeVisualState(false); }
                        PanelsScript.OpenEdit();
                    }
                }
                else
                {
                    if (TrySelectPet(wordPos)) { return; }
                    ResetSelection();
                }
            }
        }
    }
    /// <summary>
    /// Hit-tests the world point against the XY bounds of each pet's "Pet" skinned mesh, with
    /// strict inequalities. The first pet in list order that contains the point is selected.
    /// </summary>
    private bool TrySelectPet(Vector2 wordPos)
    {
        for (int i = 0; i < Pets.Count; i++)
        {
            var pet = Pets[i];
            Bounds bounds = pet.transform.FindChild("Pet").GetComponent<SkinnedMeshRenderer>().bounds;
            if (wordPos.x > bounds.min.x && wordPos.y > bounds.min.y &&
                wordPos.x < bounds.max.x && wordPos.y < bounds.max.y)
            {
                SelectPet(i);
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Gives placement a chance to follow the finger first. It then pans only when no insertion or
    /// popup is active and the finger is right of the left reserved area.
    /// </summary>
    private void Dragging(DragInfo dragInfo)
    {
        DraggingTo(dragInfo.pos, true);

        if (!_isInserting && !IsPopupMode)
        {
            Vector2 wordPos = Grid.ScreenToWorldPoint(dragInfo.pos);
            if (wordPos.x > LeftXReservedSpace)
            {
                // The drag delta is scaled by 1.2 and truncated to an int before it is added.
                XPosition += (int)((dragInfo.delta.x) * 1.2f);
                // Clamps XPosition between -(RightIndex-1)*100 and -(LeftIndex-2)*100. With
                // LeftIndex 0 and RightIndex 10, the allowed range is -900 to 200.
                XPosition = Mathf.Min(Mathf.Max(XPosition, -(Grid.Instance.Columns.RightIndex - 1) * _camFactor), -(Grid.Instance.Columns.LeftIndex - 2) * _camFactor);
            }
        }
    }
    /// <summary>
    /// While inserting, it snaps the object to the nearest block of cells of its size, highlights
    /// those cells, and places the object at their mean with a depth taken from Y plus
    /// AdjustZDepth. If no block fits, the highlights are cleared and the object stays put. When
    /// not inserting, any drag clears the object selection.
    /// </summary>
    private void DraggingTo(Vector2 pos, bool isScreen)
    {
        if (_isInserting)
        {
            ToInsert.transform.parent = Grid.Instance.transform;
            DisableTipToInsert();
            IEnvironmentObject eo = (IEnvironmentObject)ToInsert.GetComponent(typeof(IEnvironmentObject));
            IList<Cell> grid = Grid.Instance.GetClosestGrid(pos.x, pos.y, isScreen, eo.SpaceCellsUsedInGrid[0], eo.SpaceCellsUsedInGrid[1]);

            Grid.Instance.ResetCellsVisualState();

            if (grid == null) { return; }
            foreach (Cell cell in grid)
            {
                cell.ChangeVisualState(true);
            }
            Vector2 center = Grid.CellsPositionMean(grid);
            ToInsert.transform.position = (Vector3)center + new Vector3(0, 0, Grid.Instance.ZDepth(center.y + eo.AdjustZDepth));
        }
        else
        {
            SelectedNothing = true;
            if (SelectedEO.EO != null) { SelectedEO.Deselect(); }
        }
    }
    private void DraggingEnd(DragInfo dragInfo)
    {
        DraggedTo(dragInfo.pos, true);
    }
    /// <summary>
    /// Ends an insertion. Placement needs a block in which every cell is available. A move needs no
    /// payment, while a new object calls Buy only after availability passes, so a rejected drop
    /// never charges paws.
    /// </summary>
    private void DraggedTo(Vector2 pos, bool isScreen)
    {
        if (_isInserting)
        {
            IEnvironmentObject eo = (IEnvironmentObject)ToInsert.GetComponent(typeof(IEnvironmentObject));
            var grid = Grid.Instance.GetClosestGrid(pos.x, pos.y, isScreen, eo.SpaceCellsUsedInGrid[0], eo.SpaceCellsUsedInGrid[1]);
            bool isAvailable = true;
            if (grid == null) { isAvailable = false; }
            else
            {
                foreach (Cell cell in grid)
                {
                    isAvailable &= cell.IsAvailable;
                }
            }
            if (isAvailable && (_isMoving || (!_isMoving && PawTradeManager.Buy(PawTradeTypeToInsert))))
            {
                SoundManager.ConstructEndDrag_FX.PlayFX();
                // Each covered cell gets a reference to the object, and the object keeps its cell
                // list; both sides are needed by the later lookups, moves and saves.
                foreach (Cell cell in grid)
                {
                    cell.EnvironmentObject = eo;
                }
                eo.CellsUsedInGrid = grid;
                if (_isInsertingMissionEventType != null) { MissionManager.Update(_isInsertingMissionEventType.Value); }
                eo.MyTransform.gameObject.animation.Play("SelectEO");
                eo.MyTransform.localScale = new Vector3(1, 1, 1);
                MoveIcon.Disable();
            }
            else
            {
                // A failed move puts the object back at its old cells, while a failed new object
                // is destroyed. Both paths then clear the insertion flags below.
                if (_isMoving) { CancelMoving(); }
                else
                {
                    MoveIcon.Disable();
                    Destroy(ToInsert.gameObject);
                }
                ToInsert = null;
            }
            _isInserting = false;
            _isInsertingMissionEventType = null;
            _isMoving = false;
            Grid.Instance.ResetCellsVisualState();
        }
    }
    /// <summary>
    /// Does nothing unless a move is in progress. It restores the cells saved by MoveEvent through
    /// AddEOInGrid and clears all insertion state.
    /// </summary>
    public void CancelMoving()
    {
        if (_isMoving)
        {
            IEnvironmentObject eo = (IEnvironmentObject)ToInsert.GetComponent(typeof(IEnvironmentObject));
            eo.CellsUsedInGrid = _cellsUsedByMovingEO;
            AddEOInGrid(eo);
            eo.MyTransform.gameObject.animation.Play("SelectEO");
            eo.MyTransform.localScale = new Vector3(1, 1, 1);
            ToInsert = null;
            _isMoving = false;
            _isInserting = false;
            _isInsertingMissionEventType = null;
            MoveIcon.Disable();
            Grid.Instance.ResetCellsVisualState();
        }
    }
    /// <summary>
    /// Instantiates a copy of the prefab offscreen and anchors it on the block nearest the given
    /// cell's world position. If no block fits, the copy is destroyed and null is returned.
    /// </summary>
    public IEnvironmentObject AddGOInGrid(GameObject go, Cell cell)
    {
        go = (GameObject)Instantiate(go, Constants.OffScreen, Quaternion.identity);
        IEnvironmentObject eo = (IEnvironmentObject)go.GetComponent(typeof(IEnvironmentObject));
        IList<Cell> cellsUsedInGrid = Grid.Instance.GetClosestGrid(cell.Position.x, cell.Position.y, false, eo.SpaceCellsUsedInGrid[0], eo.SpaceCellsUsedInGrid[1]);
        if (cellsUsedInGrid == null) { Destroy(go); return null; }
        eo.CellsUsedInGrid = cellsUsedInGrid;
        AddEOInGrid(eo);
        return eo;
    }
    /// <summary>
    /// Needs CellsUsedInGrid to be set beforehand. It links every cell back to the object, parents
    /// it to the grid, and places it at the cells' mean position with a depth taken from Y plus
    /// AdjustZDepth.
    /// </summary>
    public void AddEOInGrid(IEnvironmentObject eo)
    {
        Vector2 center = Grid.CellsPositionMean(eo.CellsUsedInGrid);
        foreach (var cell in eo.CellsUsedInGrid) { cell.EnvironmentObject = eo; }
        eo.MyTransform.parent = Grid.Instance.transform;
        eo.MyTransform.position = (Vector3)center + new Vector3(0, 0, Grid.Instance.ZDepth(center.y + eo.AdjustZDepth));
    }
    IEnumerator Quit()
    {
        yield return new WaitForSeconds(1f);
        Application.Quit();
    }
    /// <summary>
    /// Once a quit is confirmed, nothing else runs. Otherwise the steps are: count down the tap
    /// cooldown, run any pending load, handle Back, auto-scroll, apply inertia, notify offset
    /// listeners, then release queued rewards.
    /// </summary>
    private void Update()
    {
        if (_isQuit) { return; }

        if (_waitToTap > 0) { _waitToTap -= Time.deltaTime; }

        #region Load() || CreateGame()
        // Runs on the first frame after Start and after each resume. If LoadGame fails, a fresh
        // grid is created, and purchases are restored either way.
        if (_loadCreateGameNextUpdate)
        {
            _loadCreateGameNextUpdate = false;
            if (!LoadGame())
            {
                CreateGame();
            }

            StartCoroutine(RestoreTransactions());
        }
        #endregion

        #region Quit/Back
        // Back, while no popup is showing, queues a quit confirmation. Yes saves the game,
        // silences audio, moves the camera 1000 units away and marks the quit. The close callback
        // then quits after one second only if Yes was chosen.
        if (Input.GetKey(KeyCode.Escape))
        {
            if (GameManager.PopupScript.State == PopupScript.PopupState.Hide)
            {
                bool quit = false;
                System.Action confirm = () =>
                {
                    _isQuit = true;
                    SaveGame(true);
                    SoundManager.ForceStop();
                    SoundManager.Music.Stop();
                    Camera.main.transform.position += new Vector3(1000f, 1000f, 0f);
                    quit = true;
                };
                System.Action closed = () =>
                {
                    if (quit) { StartCoroutine(this.Quit()); }
                };
                GameManager.PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.Title_Quit),
                                                                          Strings.Get(StringsKeys.Desc_Quit),
                                                                          StringsKeys.Button_Yes,
                                                                          confirm,
                                                                          StringsKeys.Button_No,
                                                                          () => { },
                                                                          closed));
            }
        }
        #endregion

        #region Mover objeto para centro
        // While inserting, if the object's left edge (x minus w/2*100) crosses the left reserved
        // line, the camera scrolls right by the gap, capped at 300 units per second. DraggingTo is
        // then rerun so the object stays snapped. A 2-wide object at x -500 with the line at -550
        // has its edge at -600; at 60 fps it moves 5 units per frame. The right side mirrors this.
        if (_isInserting)
        {
            IEnvironmentObject eo = (IEnvironmentObject)ToInsert.GetComponent(typeof(IEnvironmentObject));
            Vector3 pos;
            // If the object's transform can no longer be read, the rest of this frame's Update is
            // skipped.
            try { pos = eo.MyTransform.position; }
            catch { return; }
            if (pos.x - (eo.SpaceCellsUsedInGrid[0] / 2.0f) * 100 < LeftXReservedSpace)
            {
                float s = Mathf.Min(Mathf.Abs(LeftXReservedSpace - (pos.x - (eo.SpaceCellsUsedInGrid[0] / 2.0f) * 100)), 300 * Time.deltaTime);
                XPosition += s;
                DraggingTo(pos + new Vector3((eo.SpaceCellsUsedInGrid[0] / 2.0f) * 100 - 50, (-eo.SpaceCellsUsedInGrid[1] / 2.0f) * 50 + 25), false);
            }
            if (pos.x + (eo.SpaceCellsUsedInGrid[0] / 2.0f) * 100 > RightXReservedSpace)
            {
                float s = Mathf.Min(Mathf.Abs(RightXReservedSpace - (pos.x + (eo.SpaceCellsUsedInGrid[0] / 2.0f) * 100)), 300 * Time.deltaTime);
                XPosition += -s;
                DraggingTo(pos + new Vector3((eo.SpaceCellsUsedInGrid[0] / 2.0f) * 100 - 50, (-eo.SpaceCellsUsedInGrid[1] / 2.0f) * 50 + 25), false);
            }
        }
        else if (SelectedEO.EO != null && SelectedEO.EO.CanDelete)
        {
            float destX;
            try
            {
                destX = XPosition - SelectedEO.EO.MyTransform.position.x + (RightXReservedSpace + LeftXReservedSpace) / 2;
            }
            catch { return; }
            float s = Mathf.Min(Mathf.Abs(destX - XPosition), 300 * Time.deltaTime);
            XPosition += Mathf.Sign(destX - XPosition) * s;
        }
        else if (!SelectedNothing && SelectedPet != null)
        {
            // The same centering is applied to a selected pet when something is selected.
            float destX = XPosition - SelectedPet.transform.position.x + (RightXReservedSpace + LeftXReservedSpace) / 2;
            float s = Mathf.Min(Mathf.Abs(destX - XPosition), 300 * Time.deltaTime);
            XPosition += Mathf.Sign(destX - XPosition) * s;
        }
        #endregion

        // With _speed 1000 and a 0.02 s frame, the decay is 100, so _speed becomes 900 and
        // XPosition moves by (int)18 = 18 before clamping.
        if (_speed != 0)
        {
            float d = _acc * Time.deltaTime;
            if (Mathf.Abs(_speed) < d) { _speed = 0; }
            else { _speed += _acc * Time.deltaTime * (_speed > 0 ? -1 : 1); }
            XPosition += (int)(_speed * Time.deltaTime);
            XPosition = Mathf.Min(Mathf.Max(XPosition, -(Grid.Instance.Columns.RightIndex - 1) * _camFactor), -(Grid.Instance.Columns.LeftIndex - 2) * _camFactor);
        }

        foreach (IXPositionUpdate ixpu in XPositionUpdates) { ixpu.XPositionUpdate(); }

        UpdatePawQuantityPositions();

        UpdateXpQuantityPositions();
    }
    /// <summary>
    /// Only checks whether the item is affordable; the actual purchase happens in DraggedTo when
    /// the object is dropped on free cells. If it cannot be afforded, the error sound plays and the
    /// paws popup opens.
    /// </summary>
    public void ConstructItem(PawTradeType pawTradeTypeToInsert, GameObject item, MissionEventType missionEventType)
    {
        PawTradeTypeToInsert = pawTradeTypeToInsert;
        if (PawTradeManager.CanBuy(PawTradeTypeToInsert))
        {
            _isInserting = true;
            _isInsertingMissionEventType = missionEventType;
            ToInsert = (GameObject)Instantiate(item, Constants.OffScreen, Quaternion.identity);
            PrepareTipToInsert();
        }
        else
        {
            SoundManager.Error_FX.StopFX();
            SoundManager.Error_FX.PlayFX();
            PopupPaws.Show();
        }
    }
    /// <summary>
    /// Sets a half-second tap cooldown and shows the insertion tip. It places the new object on the
    /// nearest available block to the world origin. If none exists, it stops early, so the object
    /// stays offscreen and the panels remain open.
    /// </summary>
    private void PrepareTipToInsert()
    {
        _waitToTap = 0.5f;
        IEnvironmentObject eo = (IEnvironmentObject)ToInsert.GetComponent(typeof(IEnvironmentObject));
        MoveIcon.Enable(eo);
        _tipToInsert.SetActive(true);
        ToInsert.transform.parent = Grid.Instance.transform;
        IList<Cell> grid = Grid.Instance.GetClosestAvailableGrid(0, 0, false, eo.SpaceCellsUsedInGrid[0], eo.SpaceCellsUsedInGrid[1]);

        Grid.Instance.ResetCellsVisualState();

        if (grid == null) { return; }
        foreach (Cell cell in grid)
        {
            cell.ChangeVisualState(true);
        }
        Vector2 center = Grid.CellsPositionMean(grid);
        ToInsert.transform.position = (Vector3)center + new Vector3(0, 0, Grid.Instance.ZDepth(center.y + eo.AdjustZDepth));

        eo.MyTransform.gameObject.animation.Play("ObjectToInsert");
        PanelsScript.ForceFalse();
    }
    public void DisableTipToInsert()
    {
        if (_tipToInsert.activeInHierarchy)
        {
            _tipToInsert.SetActive(false);
        }
    }
    /// <summary>
    /// Only movable selected objects can be moved. The old cells are saved before SelectedEO.Move,
    /// and a one-second cooldown follows. _isMoving is set only when Move returns an object.
    /// </summary>
    public void MoveEvent()
    {
        if (SelectedEO.IsSeleceted && SelectedEO.EO.CanMove)
        {
            _waitToTap = 1;
            SelectedNothing = true;
            _cellsUsedByMovingEO = SelectedEO.EO.CellsUsedInGrid;
            _isInserting = true;
            MoveIcon.Enable(SelectedEO.EO);
            ToInsert = SelectedEO.Move();
            if (ToInsert != null) { _isMoving = true; }
        }
    }
    /// <summary>
    /// The column and the boundary flag are read before Delete, so they describe the object as it
    /// was. The grid is told only when a boundary obstacle was removed.
    /// </summary>
    public void DeleteSelectedObject()
    {
        if (SelectedEO.IsSeleceted)
        {
            IEnvironmentObject eo = SelectedEO.EO;
            Column column = eo.CellsUsedInGrid[0].Column;
            bool isBoundaryObstacle = eo is IBoundaryObstacle && ((IBoundaryObstacle)eo).IsBoundaryObstacle;
            SelectedEO.Delete();
            if (isBoundaryObstacle) { Grid.Instance.DeletedBoundaryObstacle(column); }
        }
    }
    /// <summary>
    /// Each pet command plays the button sound, runs the action on SelectedPet, closes the panels
    /// and sets a half-second tap cooldown; SelectedPet must be set.
    /// </summary>
    public void SitEvent()
    {
        SoundManager.Button_FX.PlayFX();
        SelectedPet.Sit();
        PanelsScript.ForceFalse();
        _waitToTap = 0.5f;
    }
    public void LayDownEvent()
    {
        SoundManager.Button_FX.PlayFX();
        SelectedPet.LayDown();
        PanelsScript.ForceFalse();
        _waitToTap = 0.5f;
    }
    public void PlayDeadEvent()
    {
        SoundManager.Button_FX.PlayFX();
        SelectedPet.PlayDead();
        PanelsScript.ForceFalse();
        _waitToTap = 0.5f;
    }
    public void GiveMeFiveEvent()
    {
        SoundManager.Button_FX.PlayFX();
        SelectedPet.GiveMeFiveAction();
        PanelsScript.ForceFalse();
        _waitToTap = 0.5f;
    }
    public void PetEvent()
    {
        SelectedPet.ReceivePet();
    }
    /// <summary>
    /// Only objects implementing IQuantity can be refilled; for any other selection this does
    /// nothing.
    /// </summary>
    public void FillEvent()
    {
        if (SelectedEO.EO is IQuantity)
        {
            var q = (IQuantity)SelectedEO.EO;
            q.Fix();
        }
    }
    /// <summary>
    /// Selecting a pet hides the insertion tip, rolls back any move in progress and clears the
    /// object selection.
    /// </summary>
    public void SelectPet(Pet pet)
    {
        DisableTipToInsert();
        CancelMoving();
        SelectedNothing = false;
        SelectedEO.Deselect();
        SelectedPet = pet;
    }
    public void SelectPet(int index)
    {
        SelectPet(Pets[index]);
    }
    private void AddPet(Pet pet)
    {
        Pets.Add(pet);
    }
    /// <summary>
    /// The first pet of each type uses up one free slot and marks that type as owned, so later pets
    /// of an owned type cost nothing. With FreePets 1 and no fox, a new fox leaves FreePets 0.
    /// Unknown types return null. SetMemento also calls this for each saved pet, so selection, the
    /// panel update and the Buy_Pet mission step all run on load too.
    /// </summary>
    public Pet NewPet(PetType petType, string name)
    {
        UnityEngine.Object prefab;
        switch (petType)
        {
            case PetType.Fox:
                if (!Player.Has_IAP_Fox) { Player.FreePets--; Player.Has_IAP_Fox = true; }
                prefab = GamePrefabs.Instance._foxspPrefab;
                break;
            case PetType.Pug:
                if (!Player.Has_IAP_Pug) { Player.FreePets--; Player.Has_IAP_Pug = true; }
                prefab = GamePrefabs.Instance._pugPrefab;
                break;
            case PetType.Puldo:
                if (!Player.Has_IAP_Poodle) { Player.FreePets--; Player.Has_IAP_Poodle = true; }
                prefab = GamePrefabs.Instance._puldoPrefab;
                break;
            case PetType.York:
                if (!Player.Has_IAP_York) { Player.FreePets--; Player.Has_IAP_York = true; }
                prefab = GamePrefabs.Instance._yorkPrefab;
                break;
            default:
                return null;
        }
        // New pets spawn on the first cell of the first column, under the grid transform.
        var go = (GameObject)Instantiate(prefab, Grid.Instance.Columns[0].Cells[0].transform.position, Quaternion.identity);
        go.transform.parent = Grid.Instance.transform;

        SelectedPet = go.GetComponent<Pet>();
        SelectedNothing = false;
        AddPet(SelectedPet);
        PanelsScript.Update();
        MissionManager.Update(MissionEventType.Buy_Pet);

        Pet pet = go.GetComponent<Pet>();
        pet.Name = name;

        return pet;
    }
    /// <summary>
    /// Caps the pet count at four. A purchase is needed only when this type is not owned and there
    /// are no free slots; a successful purchase also sets the no-ads flag. No pet is created here,
    /// only the naming popup for the type is opened.
    /// </summary>
    public void NewFoxsp()
    {
        if (Pets.Count >= 4) { return; }
        if (!Player.Has_IAP_Fox && Player.FreePets <= 0)
        {
            IAP.purchaseNonconsumableProduct("com.galdatro.petplayground.fox", (succeeded, errorMessage) =>
            {
                Debug.Log(succeeded);
                if (succeeded)
                {
                    Player.Has_IAP_Fox = true;
                    SoundManager.Button_FX.PlayFX();
                    PopupPetName.Show(PetType.Fox);
                    FrozenPlayerPrefs.SetInt(PlayerPrefsKeys.HasNoAds.ToString(), 1);
                }
            });
        }
        else
        {
            SoundManager.Button_FX.PlayFX();
            PopupPetName.Show(PetType.Fox);
        }
    }
    /// <summary>
    /// Same flow as NewFoxsp, for the pug type and its product id.
    /// </summary>
    public void NewPug()
    {
        if (Pets.Count >= 4) { return; }
        if (!Player.Has_IAP_Pug && Player.FreePets <= 0)
        {
            IAP.purchaseNonconsumableProduct("com.galdatro.petplayground.pug", (succeeded, errorMessage) =>
            {
                Debug.Log(succeeded);
                if (succeeded)
                {
                    Player.Has_IAP_Pug = true;
                    SoundManager.Button_FX.PlayFX();
                    PopupPetName.Show(PetType.Pug);
                    FrozenPlayerPrefs.SetInt(PlayerPrefsKeys.HasNoAds.ToString(), 1);
                }
            });
        }
        else
        {
            SoundManager.Button_FX.PlayFX();
            PopupPetName.Show(PetType.Pug);
        }
    }
    /// <summary>
    /// Same flow as NewFoxsp, for the poodle-type product and PetType.Puldo.
    /// </summary>
    public void NewPuldo()
    {
        if (Pets.Count >= 4) { return; }
        if (!Player.Has_IAP_Poodle && Player.FreePets <= 0)
        {
            IAP.purchaseNonconsumableProduct("com.galdatro.petplayground.poodle", (succeeded, errorMessage) =>
            {
                Debug.Log(succeeded);
                if (succeeded)
                {
                    Player.Has_IAP_Poodle = true;
                    SoundManager.Button_FX.PlayFX();
                    PopupPetName.Show(PetType.Puldo);
                    FrozenPlayerPrefs.SetInt(PlayerPrefsKeys.HasNoAds.ToString(), 1);
                }
            });
        }
        else
        {
            SoundManager.Button_FX.PlayFX();
            PopupPetName.Show(PetType.Puldo);
        }
    }
    /// <summary>
    /// Same flow as NewFoxsp, for the york type and its product id.
    /// </summary>
    public void NewYork()
    {
        if (Pets.Count >= 4) { return; }
        if (!Player.Has_IAP_York && Player.FreePets <= 0)
        {
            IAP.purchaseNonconsumableProduct("com.galdatro.petplayground.york", (succeeded, errorMessage) =>
            {
                Debug.Log(succeeded);
                if (succeeded)
                {
                    Player.Has_IAP_York = true;
                    SoundManager.Button_FX.PlayFX();
                    PopupPetName.Show(PetType.York);
                    FrozenPlayerPrefs.SetInt(PlayerPrefsKeys.HasNoAds.ToString(), 1);
                }
            });
        }
        else
        {
            SoundManager.Button_FX.PlayFX();
            PopupPetName.Show(PetType.York);
        }
    }
    /// <summary>
    /// Clears selection, moves, the tip and any insertion before taking the snapshot. CreateMemento
    /// destroys the grid objects and pets, so after saving, the scene is empty until LoadGame runs
    /// on the next resume.
    /// </summary>
    public void SaveGame(bool losingFocus)
    {
        if (SelectedEO != null) SelectedEO.Deselect();

        CancelMoving();

        DisableTipToInsert();
        MoveIcon.Disable();

        _isInserting = false;

        if (ToInsert != null) { Destroy(ToInsert.gameObject); }

        AchievementIncrementalHelper.Save();

        IMemento memento = CreateMemento();
        var formatter = new BinaryFormatter();
        var stream = new MemoryStream();
        // The memento graph is serialized with BinaryFormatter and stored as base64 text under the
        // SavedGame key, then flushed with PlayerPrefs.Save.
        formatter.Serialize(stream, memento);
        string save = System.Convert.ToBase64String(stream.ToArray());

        PlayerPrefs.SetString(PlayerPrefsKeys.SavedGame.ToString(), save);
        PlayerPrefs.Save();

        Grid.Instance.Clear();
    }
    /// <summary>
    /// Restaure transações. Pode dar problema pq o sistema de compra pode não estar pronto
    /// </summary>
    IEnumerator RestoreTransactions()
    {
        yield return new WaitForSeconds(5);

        Debug.Log("RestoreTransactions()");
        // A null product list restores nothing. Each known product id marks its pet type as owned
        // and sets the no-ads flag, and other ids are ignored.
        if (GameManager.PurchasedProducts != null)
        {
            foreach (string id in GameManager.PurchasedProducts)
            {
                Debug.Log("Restoring transaction: " + id);
                switch (id)
                {
                    case "com.galdatro.petplayground.fox":
                        Player.Has_IAP_Fox = true;
                        FrozenPlayerPrefs.SetInt(PlayerPrefsKeys.HasNoAds.ToString(), 1);
                        break;
                    case "com.galdatro.petplayground.poodle":
                        Player.Has_IAP_Poodle = true;
                        FrozenPlayerPrefs.SetInt(PlayerPrefsKeys.HasNoAds.ToString(), 1);
                        break;
                    case "com.galdatro.petplayground.pug":
                        Player.Has_IAP_Pug = true;
                        FrozenPlayerPrefs.SetInt(PlayerPrefsKeys.HasNoAds.ToString(), 1);
                        break;
                    case "com.galdatro.petplayground.york":
                        Player.Has_IAP_York = true;
                        FrozenPlayerPrefs.SetInt(PlayerPrefsKeys.HasNoAds.ToString(), 1);
                        break;
                    default:
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Returns false when no save exists. A save that loads without error is copied to the backup
    /// key. On any failure, the partial scene is cleared and the backup is tried with the same
    /// binder. If the backup is empty or also fails, the scene is cleared again and false is
    /// returned.
    /// </summary>
    public bool LoadGame()
    {
        try
        {
            string save = PlayerPrefs.GetString(PlayerPrefsKeys.SavedGame.ToString(), string.Empty);
            if (string.IsNullOrEmpty(save)) { return false; }

            byte[] bytes = System.Convert.FromBase64String(save);
            var stream = new MemoryStream(bytes);
            var formatter = new BinaryFormatter();
            formatter.Binder = new SaveGameBinder();
            IMemento memento = (IMemento)formatter.Deserialize(stream);
            SetMemento(memento);

            FrozenPlayerPrefs.SetString(PlayerPrefsKeys.SavedGameBackup.ToString(), save);
        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
            /////// Save deu problema. Tentar carregar o backup:
            try
            {
                // Destruir grid q carregou parcialmente o que esta quebrado
                Grid.Instance.Clear();
                Pets.Clear();

                string save = FrozenPlayerPrefs.GetString(PlayerPrefsKeys.SavedGameBackup.ToString(), string.Empty);
                if (string.IsNullOrEmpty(save)) { return false; }
                byte[] bytes = System.Convert.FromBase64String(save);
                var stream = new MemoryStream(bytes);
                var formatter = new BinaryFormatter();
                formatter.Binder = new SaveGameBinder();
                IMemento memento = (IMemento)formatter.Deserialize(stream);
                SetMemento(memento);
            }
            catch(Exception ex2)
            {
                Debug.Log(ex2);
                // Destruir grid q carregou parcialmente o que esta quebrado
                Grid.Instance.Clear();
                Pets.Clear();
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Checks only the simple assembly name: "Assembly-CSharp, Version=..." becomes
    /// "Assembly-CSharp". Types from any assembly not in the list throw SerializationException,
    /// which LoadGame catches. Returning null leaves type resolution to the formatter.
    /// </summary>
    private sealed class SaveGameBinder : SerializationBinder
    {
        private static readonly string[] AllowedAssemblies =
        {
            "Assembly-CSharp", "Assembly-CSharp-firstpass", "FrozenFramework", "mscorlib", "System", "System.Core"
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            string simpleName = new AssemblyName(assemblyName).Name;
            if (Array.IndexOf(AllowedAssemblies, simpleName) < 0)
            {
                throw new SerializationException("Tipo nao permitido no save: " + typeName);
            }
            return null;
        }
    }
    private void CreateGame()
    {
        Grid.Instance.CreateGrid(false);
    }
    /// <summary>
    /// On pause, paw pickups still on screen are destroyed without being collected, then the game
    /// is saved and sound stopped. On resume, a reload is scheduled for the next Update.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            GameObject[] pawsGameObjects = GameObject.FindGameObjectsWithTag("Paw");
            foreach (GameObject pawGameObject in pawsGameObjects) { Destroy(pawGameObject); }

            SaveGame(true);
            SoundManager.ForceStop();
        }
        else
        {
            _loadCreateGameNextUpdate = true;
        }
    }
    /// <summary>
    /// A memento with no grid objects throws, so LoadGame falls back to the backup. Player state is
    /// restored before the pets, so NewPet sees owned types and spends no free slots. The grid is
    /// restored before the objects that occupy it.
    /// </summary>
    public void SetMemento(IMemento memento)
    {
        GameManager.FrozenNotification.CancelAll();
        GameMemento gameMemento = (GameMemento)memento;

        if (gameMemento.EOMementos.Count == 0) { throw new Exception("Nao ha elementos na grid!"); }

        Player.SetMemento(gameMemento.PlayerMemento);
        TimeManager.NumberOfPets = gameMemento.PetsMementos.Count;
        TimeManager.SetMemento(gameMemento.TimeManagerMemento);
        Finger.SetMemento(gameMemento.FingerMemento);
        _paws = gameMemento.Paws;
        TotalPaws = gameMemento.TotalPaws;
        Grid.Instance.SetMemento(gameMemento.GridMemento);
        IList<IMemento> eoMementos = gameMemento.EOMementos;
        if (eoMementos != null)
        {
            foreach (IMemento m in eoMementos)
            {
                EOMemento eoMemento = (EOMemento)m;
                switch (eoMemento.EOType)
                {
                    case EOType.Toy:
                        GameObject toyEO = null;
                        switch (eoMemento.ToyType)
                        {
                            case ToyType.Ball: toyEO = GamePrefabs.Instance._ballPrefab; break;
                            case ToyType.Bear: toyEO = GamePrefabs.Instance._bearPrefab; break;
                            case ToyType.Duck: toyEO = GamePrefabs.Instance._duckPrefab; break;
                            case ToyType.Frog: toyEO = GamePrefabs.Instance._frogPrefab; break;
                            case ToyType.Hedgehog: toyEO = GamePrefabs.Instance._hedgehogPrefab; break;
                        }
                        if (toyEO != null)
                        {
                            // Each saved object is instantiated offscreen from its prefab and
                            // handed its memento. Toy or obstacle subtypes without a case here are
                            // skipped.
                            IOriginator originator = (IOriginator)((GameObject)Instantiate(toyEO, Constants.OffScreen, Quaternion.identity)).GetComponent(typeof(IOriginator));
                            originator.SetMemento(eoMemento);
                        }
                        break;
                    case EOType.Bed_Basic:
                        IOriginator bb = (IOriginator)((GameObject)Instantiate(GamePrefabs.Instance._bedBasicPrefab, Constants.OffScreen, Quaternion.identity)).GetComponent(typeof(IOriginator));
                        bb.SetMemento(eoMemento);
                        break;
                    case EOType.Bed_Chic:
                        IOriginator bc = (IOriginator)((GameObject)Instantiate(GamePrefabs.Instance._bedChicPrefab, Constants.OffScreen, Quaternion.identity)).GetComponent(typeof(IOriginator));
                        bc.SetMemento(eoMemento);
                        break;
                    case EOType.FoodBowl_Auto:
                        IOriginator fba = (IOriginator)((GameObject)Instantiate(GamePrefabs.Instance._foodAutoPrefab, Constants.OffScreen, Quaternion.identity)).GetComponent(typeof(IOriginator));
                        fba.SetMemento(eoMemento);
                        break;
                    case EOType.FoodBowl_Basic:
                        IOriginator fbb = (IOriginator)((GameObject)Instantiate(GamePrefabs.Instance._foodBasicPrefab, Constants.OffScreen, Quaternion.identity)).GetComponent(typeof(IOriginator));
                        fbb.SetMemento(eoMemento);
                        break;
                    case EOType.FoodBowl_Metallic:
                        IOriginator mfm = (IOriginator)((GameObject)Instantiate(GamePrefabs.Instance._foodMetallicPrefab, Constants.OffScreen, Quaternion.identity)).GetComponent(typeof(IOriginator));
                        mfm.SetMemento(eoMemento);
                        break;
                    case EOType.Obstacle:
                        GameObject goObstacle = null;
                        switch (eoMemento.ObstacleType)
                        {
                            case ObstacleType.Grass0: goObstacle = GamePrefabs.Instance._grass0Prefab; break;
                            case ObstacleType.Grass1: goObstacle = GamePrefabs.Instance._grass1Prefab; break;
                            case ObstacleType.Grass2: goObstacle = GamePrefabs.Instance._grass2Prefab; break;
                            case ObstacleType.Grass3: goObstacle = GamePrefabs.Instance._grass3Prefab; break;
                            case ObstacleType.Grass4: goObstacle = GamePrefabs.Instance._grass4Prefab; break;
                            case ObstacleType.Rock0: goObstacle = GamePrefabs.Instance._rock0Prefab; break;
                            case ObstacleType.Rock1: goObstacle = GamePrefabs.Instance._rock1Prefab; break;
                            case ObstacleType.Rock2: goObstacle = GamePrefabs.Instance._rock2Prefab; break;
                            case ObstacleType.Tree0: goObstacle = GamePrefabs.Instance._tree0Prefab; break;
                            case ObstacleType.Tree1: goObstacle = GamePrefabs.Instance._tree1Prefab; break;
                            case ObstacleType.Tree2: goObstacle = GamePrefabs.Instance._tree2Prefab; break;
                            case ObstacleType.Hydrant: goObstacle = GamePrefabs.Instance._hydrantPrefab; break;
                        }
                        if (goObstacle != null)
                        {
                            IOriginator originator = (IOriginator)((GameObject)Instantiate(goObstacle, Constants.OffScreen, Quaternion.identity)).GetComponent(typeof(IOriginator));
                            originator.SetMemento(eoMemento);
                        }
                        break;
                    case EOType.Pee:
                        IOriginator pee = (IOriginator)((GameObject)Instantiate(GamePrefabs.Instance._peePrefab, Constants.OffScreen, Quaternion.identity)).GetComponent(typeof(IOriginator));
                        pee.SetMemento(eoMemento);
                        break;
                    case EOType.Poo:
                        IOriginator poo = (IOriginator)((GameObject)Instantiate(GamePrefabs.Instance._pooPrefab, Constants.OffScreen, Quaternion.identity)).GetComponent(typeof(IOriginator));
                        poo.SetMemento(eoMemento);
                        break;
                    case EOType.WaterBowl_Auto:
                        IOriginator wba = (IOriginator)((GameObject)Instantiate(GamePrefabs.Instance._waterAutoPrefab, Constants.OffScreen, Quaternion.identity)).GetComponent(typeof(IOriginator));
                        wba.SetMemento(eoMemento);
                        break;
                    case EOType.WaterBowl_Basic:
                        IOriginator wbb = (IOriginator)((GameObject)Instantiate(GamePrefabs.Instance._waterBasicPrefab, Constants.OffScreen, Quaternion.identity)).GetComponent(typeof(IOriginator));
                        wbb.SetMemento(eoMemento);
                        break;
                    case EOType.WaterBowl_Metallic:
                        IOriginator wbm = (IOriginator)((GameObject)Instantiate(GamePrefabs.Instance._waterMetallicPrefab, Constants.OffScreen, Quaternion.identity)).GetComponent(typeof(IOriginator));
                        wbm.SetMemento(eoMemento);
                        break;
                    case EOType.Bone:
                        IOriginator boneO = (IOriginator)((GameObject)Instantiate(GamePrefabs.Instance._bonePrefab, Constants.OffScreen, Quaternion.identity)).GetComponent(typeof(IOriginator));
                        boneO.SetMemento(eoMemento);
                        break;
                    case EOType.Gravestone:
                        IOriginator gO = (IOriginator)((GameObject)Instantiate(GamePrefabs.Instance._gravestonePrefab, Constants.OffScreen, Quaternion.identity)).GetComponent(typeof(IOriginator));
                        gO.SetMemento(eoMemento);
                        break;
                }
            }
        }

        // Missions are restored before pets are recreated, so the Buy_Pet updates from NewPet
        // apply to the restored mission state.
        if (gameMemento.MissionManagerMemento != null)
        {
            MissionManager.SetMemento(gameMemento.MissionManagerMemento);
        }

        if (gameMemento.PetsMementos != null)
        {
            foreach (IMemento m in gameMemento.PetsMementos)
            {
                PetMemento petMemento = (PetMemento)m;
                Pet pet = NewPet(petMemento.PetType, petMemento.Name);
                if (pet != null)
                {
                    pet.SetMemento(petMemento);
                }
            }
        }

        TimeManager.CreatePeesAndPoos();

        // Pets whose VitalForce is at or below zero are replaced by a named gravestone on the
        // nearest available block to where they stood. The index steps back after RemoveAt: with
        // [A,B,C] and B dead, i goes back to 0 and then to 1, which is now C.
        for (int i = 0; i < Pets.Count; i++)
        {
            var pet = Pets[i];
            if (pet.AttributeManager[AttributeType.VitalForce].Value <= 0)
            {
                GravestoneEO g = ((GameObject)Instantiate(GamePrefabs.Instance._gravestonePrefab, Vector3.zero, Quaternion.identity)).GetComponent<GravestoneEO>();
                g.transform.parent = Grid.Instance.transform;
                g.Reset(pet.Name);
                IList<Cell> grid = Grid.Instance.GetClosestAvailableGrid(pet.transform.position.x, pet.transform.position.y, false, g.SpaceCellsUsedInGrid[0], g.SpaceCellsUsedInGrid[1]);
                Vector2 center = Grid.CellsPositionMean(grid);
                g.transform.position = (Vector3)center + new Vector3(0, 0, Grid.Instance.ZDepth(center.y + g.AdjustZDepth));
                foreach (Cell cell in grid)
                {
                    cell.EnvironmentObject = g;
                }
                g.CellsUsedInGrid = grid;
                Pets.RemoveAt(i); --i;
                Destroy(pet.gameObject);
            }
        }
    }
    /// <summary>
    /// Destructive snapshot: every grid object and pet is recorded, then destroyed or cleared.
    /// Objects spanning several cells are recorded once through checkedList, so a 2x2 bed found in
    /// four cells yields one memento. Pet names and count are handed to TimeManager before it is
    /// saved.
    /// </summary>
    public IMemento CreateMemento()
    {
        IMemento gridMemento = Grid.Instance.CreateMemento();
        List<IEnvironmentObject> checkedList = new List<IEnvironmentObject>();
        List<IMemento> eomementos = new List<IMemento>();
        foreach (Column column in Grid.Instance.Columns)
        {
            foreach (Cell cell in column.Cells)
            {
                if (cell.EnvironmentObject != null && !checkedList.Contains(cell.EnvironmentObject))
                {
                    checkedList.Add(cell.EnvironmentObject);
                    eomementos.Add(cell.EnvironmentObject.CreateMemento());
                    IEnvironmentObject eo = cell.EnvironmentObject;
                    // Deletable objects are unlinked from their cells and destroyed here;
                    // Grid.Clear below handles the rest.
                    if (eo.CanDelete)
                    {
                        foreach (Cell c in eo.CellsUsedInGrid) { c.EnvironmentObject = null; }
                        Destroy(((MonoBehaviour)eo).gameObject);
                    }
                }
            }
        }
        TimeManager.NumberOfPets = Pets.Count;
        TimeManager.PetsNames = new List<string>();
        IList<IMemento> petMementos = new List<IMemento>();
        foreach (Pet pet in Pets)
        {
            TimeManager.PetsNames.Add(pet.Name);
            petMementos.Add(pet.CreateMemento());
            Destroy(pet.gameObject);
        }
        Grid.Instance.Clear();
        Pets.Clear();

        // The argument order must match the GameMemento constructor that SetMemento reads from.
        return new GameMemento(Player.CreateMemento(), Paws, TotalPaws, gridMemento, eomementos, petMementos, TimeManager.CreateMemento(), MissionManager.CreateMemento(), Finger.CreateMemento());
    }
    public void RequestFeedback(Pet pet, string toDo, string done)
    {
        if (toDo != null)
        {
            SelectedEO.Deselect();
            SelectPet(pet);
            LeftPanel.BringIn("p_Feedback", UIPanelManager.MENU_DIRECTION.Forwards);
            FeedbackScript.Reset(toDo, done);
        }
    }
    /// <summary>
    /// Returns to training only if the feedback panel is the one currently showing.
    /// </summary>
    public void CancelFeedback()
    {
        if (LeftPanel.CurrentPanel.name == "p_Feedback") { PanelsScript.OpenTraining(); }
    }
    public void ExplodePaws(Vector2 position, int quantity)
    {
        ExplodePaws(position, quantity, true);
    }
    /// <summary>
    /// Splits the amount into paws of at least 10 each. With slicing, 45 gives slicesQtd 15 and
    /// three paws of 15, 20 gives two paws of 10, and 5 gives one paw of 5. Without slicing, the
    /// whole amount goes into one paw. Zero or less spawns nothing.
    /// </summary>
    public void ExplodePaws(Vector2 position, int quantity, bool doSlice)
    {
        int slicesQtd = doSlice ? quantity / 3 : quantity;

        while (quantity > 0)
        {
            SoundManager.JumpCoin_FX.StopFX();
            SoundManager.JumpCoin_FX.PlayFX();
            Paw paw = ((GameObject)Instantiate(GamePrefabs.Instance._pawPrefab, new Vector3(position.x, position.y, Grid.Instance.ZDepth(position.y)), Quaternion.identity)).GetComponent<Paw>();

            // Divide em até 3 slices
            int pawQuantity = Mathf.Min(Mathf.Max(slicesQtd, 10), quantity);
            quantity -= pawQuantity;

            paw.Explode(position, pawQuantity);
        }
    }
    #region PawQuantityPositions

    /// <summary>
    /// Pending paw rewards, each with a position, a remaining quantity and a WhenRemove callback.
    /// </summary>
    IList<PawQuantityPosition> _pawQuantityPositions = new List<PawQuantityPosition>();
    private float _timeToUpdatePawQuantityPositions;

    public void AddPawQuantityPosition(PawQuantityPosition pawQuantityPosition)
    {
        _pawQuantityPositions.Add(pawQuantityPosition);
    }
    /// <summary>
    /// Every 0.2 seconds while entries remain, each entry spawns a force-tapped paw worth up to 50
    /// and reports the amount to WhenRemove. 120 is paid out as 50, 50, 20 over three ticks.
    /// Finished entries are removed after the loop, because changing the list during foreach would
    /// throw.
    /// </summary>
    public void UpdatePawQuantityPositions()
    {
        if (_pawQuantityPositions.Count > 0)
        {
            _timeToUpdatePawQuantityPositions -= Time.deltaTime;
            if (_timeToUpdatePawQuantityPositions <= 0)
            {
                _timeToUpdatePawQuantityPositions = 0.2f;
                List<PawQuantityPosition> removendo = new List<PawQuantityPosition>();
                foreach (PawQuantityPosition pawQuantityPosition in _pawQuantityPositions)
                {
                    int pawQuantity = Mathf.Min(50, pawQuantityPosition.Quantity);
                    Paw paw = ((GameObject)Instantiate(GamePrefabs.Instance._pawPrefab, pawQuantityPosition.Position, Quaternion.identity)).GetComponent<Paw>();
                    paw.Quantity = pawQuantity;
                    paw.ForceTap();
                    pawQuantityPosition.Quantity -= pawQuantity;
                    pawQuantityPosition.WhenRemove.Invoke(pawQuantity);

                    if (pawQuantityPosition.Quantity == 0) { removendo.Add(pawQuantityPosition); }
                }
                while (removendo.Count > 0) { _pawQuantityPositions.Remove(removendo[0]); removendo.RemoveAt(0); }
            }
        }
    }
    #endregion

    #region XpQuantityPositions
    IList<XpQuantityPosition> _xpQuantityPositions = new List<XpQuantityPosition>();
    private float _timeToUpdateXpQuantityPositions;

    public bool HasXpQuantityPosition
    {
        get { return _xpQuantityPositions.Count > 0; }
    }
    public void AddXpQuantityPosition(XpQuantityPosition xpQuantityPosition)
    {
        _xpQuantityPositions.Add(xpQuantityPosition);
    }
    public void UpdateXpQuantityPositions()
    {
        // While XP is pending, the right panel is switched to "p_Pets" first, and no XP is
        // released until that panel is current.
        if (HasXpQuantityPosition)
        {
            #region Change Right Panel
            if (RightPanel.CurrentPanel.name != "p_Pets")
            {
                RightPanel.BringIn("p_Pets", UIPanelManager.MENU_DIRECTION.Forwards);
                return;
            }
            #endregion
            _timeToUpdateXpQuantityPositions -= Time.deltaTime;
            if (_timeToUpdateXpQuantityPositions <= 0)
            {
                _timeToUpdateXpQuantityPositions = 0.2f;
                List<XpQuantityPosition> removendo = new List<XpQuantityPosition>();
                foreach (XpQuantityPosition xpQuantityPosition in _xpQuantityPositions)
                {
                    // Each tick releases the larger of 10 or a fifth of what remains, truncated,
                    // but never more than remains. 100 comes out as 20, 16, 12, then 10 five times
                    // and a final 2.
                    int quantity = Mathf.Min((int)Mathf.Max(10, xpQuantityPosition.Quantity * 0.2f), xpQuantityPosition.Quantity);
                    XpEffect xpEffect = ((GameObject)Instantiate(GamePrefabs.Instance._xpPrefab, xpQuantityPosition.Position, Quaternion.identity)).GetComponent<XpEffect>();
                    // Choose random Pet
                    int index = UnityEngine.Random.Range(0, Pets.Count);
                    // Starts from a random pet and steps forward, skipping pets at the maximum
                    // level, for at most Pets.Count steps. If every pet is at the maximum, the
                    // random starting pet is used. The effect receives the pet's index, not the
                    // pet.
                    for (int i = Pets.Count; Pets[index].Level.CurrentLevel >= Constants.MaxPetLevel && i > 0; index = (index + 1) % Pets.Count, --i) { }
                    xpEffect.GoToTarget(index, quantity);
                    xpQuantityPosition.Quantity -= quantity;

                    // Unlike paw entries, WhenRemove is optional here.
                    if (xpQuantityPosition.WhenRemove != null)
                        xpQuantityPosition.WhenRemove.Invoke(quantity);

                    if (xpQuantityPosition.Quantity == 0) { removendo.Add(xpQuantityPosition); }
                }
                while (removendo.Count > 0) { _xpQuantityPositions.Remove(removendo[0]); removendo.RemoveAt(0); }
            }
        }
    }
    #endregion

    #region Receive Paws
    /// <summary>
    /// Credits through the Paws setter, so the gift is queued for upload and added to TotalPaws.
    /// </summary>
    public static void ReceivePawsWithAlert(int paws)
    {
        string s = string.Format("{0}!", String.Format(Strings.Get(StringsKeys.Text_ReceivedCoins), paws));
        EtceteraAndroid.showToast(s, true);
        Instance.Paws += paws;
    }

    /// <summary>
    /// Zero or negative amounts are ignored.
    /// </summary>
    public static void GetTapPointsSucceeded(int tapPoints)
    {
        if (tapPoints <= 0)
            return;
        ReceivePawsWithAlert(tapPoints);
    }
    #endregion

    #region Social
    /// <summary>
    /// Pays the fixed follow prize with a toast.
    /// </summary>
    public static void TwitterFollow()
    {
        string s = string.Format("{0}!", String.Format(Strings.Get(StringsKeys.Text_ReceivedCoins), Constants.FollowPrize));
        EtceteraAndroid.showToast(s, true);
        Instance.Paws += Constants.FollowPrize;
    }
    /// <summary>
    /// Pays the message prize and stores the current time, as DateTime ticks in text form, under
    /// LastSentTwitter.
    /// </summary>
    public static void TwitterStatusUpdate()
    {
        string s = string.Format("{0}!", String.Format(Strings.Get(StringsKeys.Text_ReceivedCoins), Constants.MessageSentPrize));
        EtceteraAndroid.showToast(s, true);
        Instance.Paws += Constants.MessageSentPrize;
        PlayerPrefs.SetString(PlayerPrefsKeys.LastSentTwitter.ToString(), DateTime.Now.Ticks.ToString());
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Same as TwitterStatusUpdate but stored under LastSentFacebook; the text argument is not
    /// used.
    /// </summary>
    public static void FacebookDialogCompleted(string text)
    {
        string s = string.Format("{0}!", String.Format(Strings.Get(StringsKeys.Text_ReceivedCoins), Constants.MessageSentPrize));
        EtceteraAndroid.showToast(s, true);
        Instance.Paws += Constants.MessageSentPrize;
        PlayerPrefs.SetString(PlayerPrefsKeys.LastSentFacebook.ToString(), DateTime.Now.Ticks.ToString());
        PlayerPrefs.Save();
    }
    #endregion
}
