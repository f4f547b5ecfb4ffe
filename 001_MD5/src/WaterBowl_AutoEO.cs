/*
 * Models an automatic water bowl that a pet drinks from. Each drink uses up Quantity, applies the
 * configured attribute changes and grants XP, and RefreshAnim shows empty, half or full. Quantity
 * lives in a FixHelper set up to refill water, which Update advances each frame while IsFixing.
 * SetMemento restores the bowl's position and Quantity and then deducts the Thirst time spent
 * away. CreateMemento reports the remaining drinking time to the TimeManager before saving the
 * cell and Quantity.
 */
using System.Collections.Generic;
using FrozenFramework.Patterns;
using UnityEngine;
using Object = UnityEngine.Object;

public class WaterBowl_AutoEO : MonoBehaviour, IEnvironmentObject, IQuantity {
    #region Private fields and consts

    /// <summary>
    /// Fixed config key; every config lookup here, including ConsumeSpeed and both attribute change
    /// lists, uses it.
    /// </summary>
    private const ConfigType MyConfigType = ConfigType.WaterBowl_Auto;
    /// <summary>
    /// Set in SetMemento so that Start keeps the restored Quantity instead of filling to
    /// FullQuantity; this relies on SetMemento running before Start.
    /// </summary>
    private bool _fromMemento;
    private PackedSprite _packedSprite;
    private FixHelper _fixHelper;
    private bool _isOccupied;

    #endregion

    #region Private properties

    private FixHelper FixHelper {
        get {
            if (_fixHelper == null) {
                // Built on first access; the refill reward type is fixed to FillWaterAuto.
                _fixHelper = new FixHelper(this, FixType.FillWater, RewardCoinType.FillWaterAuto,
                                           MyConfigType);
            }
            return _fixHelper;
        }
    }

    #endregion

    #region Private methods

    private void Start() {
        if (!_fromMemento) {
            Quantity = FullQuantity;
        }

        // Unlike the toy, the sprite here is the direct child Sprite, with no Adjust node in
        // between.
        _packedSprite = transform.FindChild("Sprite").GetComponent<PackedSprite>();
        RefreshAnim();
    }
    #endregion

    #region IEnvironmentObject Interface Member

    public bool Interact(Pet pet) {
        // For an empty bowl, this refreshes to the empty clip, releases occupancy and ends the
        // interaction.
        if (Quantity <= 0.0f) {
            RefreshAnim();
            IsOccupied = false;
            return false;
        }

        // Quantity drops before the pet's attributes change. It is clamped so it never goes below
        // zero: with 1 left and a ConsumeSpeed of 2, only 1 is removed.
        Quantity -= Mathf.Min(Constants.EOConfig[MyConfigType].ConsumeSpeed, Quantity);
        RefreshAnim();

        foreach (AttributeChange attributeChange in UseAttributeChanges) {
            attributeChange.Change(pet.AttributeManager);
        }

        pet.Level.XP += Constants.RewardXp[RewardXPType.WaterAuto];

        float thirst = pet.AttributeManager[AttributeType.Thirst].Value;

        // With Attention at 1.0, the random test needs Random.value below 0, which never holds.
        // The drink therefore ends only when Thirst is exactly 1.0 or the bowl is being fixed.
        if (thirst == 1.0f || ((thirst > 0.6f && Random.value < (1.0f - Attention)) || IsFixing)) {
            IsOccupied = false;
            return false;
        }

        return true;
    }

    private void RefreshAnim() {
        if (_packedSprite == null) {
            _packedSprite = transform.FindChild("Sprite").GetComponent<PackedSprite>();
        }

        if (Quantity <= 0.0f) {
            _packedSprite.PlayAnim("empty");
        } else if (Quantity < 0.5f * FullQuantity) {
            _packedSprite.PlayAnim("half");
        } else {
            _packedSprite.PlayAnim("full");
        }
    }

    public ActionType ActionType {
        get { return ActionType.Drink; }
    }

    public IList<AttributeChange> UseAttributeChanges {
        get { return Constants.EOConfig[MyConfigType].UseAttributeChanges; }
    }

    public float Attention {
        get { return 1.0f; }
    }

    public Transform MyTransform {
        get { return transform; }
    }

    public bool IsBlock {
        // Unlike the toy, the bowl blocks its cell.
        get { return true; }
    }

    public IList<AttributeChange> PassAttributeChanges {
        get { return Constants.EOConfig[MyConfigType].PassAttributeChanges; }
    }

    public void Pass(Pet pet) {
        foreach (AttributeChange attributeChange in PassAttributeChanges) {
            attributeChange.Change(pet.AttributeManager, 1.0f);
        }
    }

    public bool IsOccupied {
        // The bowl is occupied while fixing, and also after ResetInteraction until Interact
        // releases it.
        get { return IsFixing || _isOccupied; }
        private set { _isOccupied = value; }
    }

    public bool CanMove {
        get { return true; }
    }

    public bool CanDelete {
        get { return true; }
    }

    public bool CanUse {
        get { return true; }
    }

    public int[] SpaceCellsUsedInGrid {
        get { return new int[] {1, 1}; }
    }

    public IList<Cell> CellsUsedInGrid { get; set; }

    public void ResetInteraction() {
        IsOccupied = true;
    }

    public Vector3 AdjustPosition {
        get { return new Vector3(-45, 15, 0); }
    }

    public float AdjustZDepth {
        get { return 16.0f; }
    }

    #endregion

    #region IQuantity Interface Member

    #region fixable item

    public float FullQuantity {
        get { return FixHelper.FullQuantity; }
    }

    public float Quantity {
        get { return FixHelper.Quantity; }
        set { FixHelper.Quantity = value; }
    }

    public FixType FixType {
        get { return FixHelper.FixType; }
    }

    public void Fix() {
        FixHelper.Fix();
    }

    public bool IsFixing {
        get { return FixHelper.IsFixing; }
    }

    #endregion

    #endregion

    #region IEraser interface member

    public void Delete() {
        Destroy(gameObject);
    }

    #endregion

    #region IMementoable Interface Member

    public void SetMemento(IMemento memento) {
        transform.parent = Grid.Instance.transform;
        var eoMemento = (EOMemento)memento;
        Cell cell = Grid.Instance.Columns[eoMemento.X].Cells[eoMemento.Y];
        IList<Cell> cellsUsed = Grid.Instance.GetClosestGrid(cell.Position.x, cell.Position.y, false,
                                                             SpaceCellsUsedInGrid[0], SpaceCellsUsedInGrid[1]);
        foreach (Cell cells in cellsUsed) {
            cells.EnvironmentObject = this;
        }
        CellsUsedInGrid = cellsUsed;
        Vector2 position = Grid.CellsPositionMean(cellsUsed);
        transform.position = (Vector3)position + new Vector3(0.0f, 0.0f, Grid.Instance.ZDepth(position.y + AdjustZDepth));

        Quantity = eoMemento.Quantity;
        _fromMemento = true;

        var consumed = GameLogic.Instance.TimeManager.Consumed;
        // Caps the offline Thirst time by how long the remaining water lasts. Quantity 10 with a
        // ConsumeSpeed of 2 lasts 5, so 3 units of consumed time give a time of 3, and 8 units
        // give 5.
        float time = Mathf.Min(consumed[AttributeType.Thirst], Quantity / Constants.EOConfig[MyConfigType].ConsumeSpeed);
        Quantity -= ((time*Constants.EOConfig[MyConfigType].ConsumeSpeed)-1.0f);
        // Only the time used here is removed from the shared Thirst total, and the rest stays in
        // consumed.
        consumed[AttributeType.Thirst] -= time;
        RefreshAnim();
    }

    public IMemento CreateMemento() {
        // Reports how long the water lasts, Quantity / ConsumeSpeed, as available Thirst time
        // before the cell and Quantity are saved.
        GameLogic.Instance.TimeManager.AddHaveQuantity(AttributeType.Thirst, Quantity / Constants.EOConfig[MyConfigType].ConsumeSpeed);
        int x = int.MinValue;
        int y = int.MinValue;
        foreach (var cell in CellsUsedInGrid) {
            if (x < cell.Column.Id) x = cell.Column.Id;
            if (y < cell.Id) y = cell.Id;
        }

        return new EOMemento(EOType.WaterBowl_Auto, x, y, Quantity);
    }

    #endregion

    #region life cycle

    private void Update() {
        // Each frame while fixing, FixStep advances the refill at the bowl's position and the
        // sprite follows the new Quantity.
        if (IsFixing) {
            FixHelper.FixStep(transform.position);
            RefreshAnim();
        }
    }

    #endregion
}
