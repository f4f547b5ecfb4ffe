/*
 * Models a toy that a pet plays with. Each use applies the attribute changes from the toy's
 * config, grants XP for its toy type and uses up Quantity. Quantity is held by a FixHelper, which
 * also repairs the toy each frame while IsFixing, and RefreshAnim shows empty, half or full from
 * it. On save, CreateMemento reports the remaining play time to the TimeManager. On load,
 * SetMemento restores Quantity, subtracts the Fun time used while away, and sets _fromMemento so
 * that Start does not refill the toy.
 */
using System.Collections.Generic;
using FrozenFramework.Patterns;
using UnityEngine;
using Object = UnityEngine.Object;

public class Toy_EO : MonoBehaviour, IEnvironmentObject, IQuantity {
    #region Public fields

    public ToyType _toyType;
    public ConfigType _configType;
    public RewardCoinType _fixRewardCoinType;

    #endregion

    #region Private fields

    /// <summary>
    /// Set by SetMemento and checked by Start, so SetMemento must run before Start for a restored
    /// Quantity to survive.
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
                // Created on first use; Quantity, FullQuantity, FixType and IsFixing all read
                // through this one instance, with the reward and config taken from the public
                // fields.
                _fixHelper = new FixHelper(this, FixType.RepairToy, _fixRewardCoinType, _configType);
            }
            return _fixHelper;
        }
    }

    /// <summary>
    /// Maps the toy type to its config entry. It is used only by CreateMemento and throws for any
    /// toy type that has no case here.
    /// </summary>
    private ConfigType MyConfigType {
        get {
            switch (_toyType) {
                case ToyType.Bear:
                    return ConfigType.Bear;
                case ToyType.Ball:
                    return ConfigType.Ball;
                case ToyType.Duck:
                    return ConfigType.Duck;
                case ToyType.Frog:
                    return ConfigType.Frog;
                case ToyType.Hedgehog:
                    return ConfigType.Hedgehog;
                default:
                    throw new System.NotImplementedException("Toy ConfigType");
            }
        }
    }

    #endregion

    #region Private methods

    private void Start() {
        if (!_fromMemento) {
            Quantity = FullQuantity;
        }
        // Cached for Interact, which plays the empty clip on it directly; RefreshAnim can also
        // fetch it if Start has not run yet.
        _packedSprite = transform.FindChild("Adjust").FindChild("Sprite").GetComponent<PackedSprite>();
        RefreshAnim();
    }

    #endregion

    #region IEnvironmentObject interface members

    public bool Interact(Pet pet) {
        // For an empty toy, this shows the empty clip, releases occupancy and ends the interaction
        // without changing the pet.
        if (Quantity <= 0.0f) {
            _packedSprite.PlayAnim("empty");
            IsOccupied = false;
            return false;
        }

        foreach (AttributeChange attributeChange in UseAttributeChanges) {
            attributeChange.Change(pet.AttributeManager);
        }
        // Subtracts at most what is left, so Quantity stops at zero: with 0.3 left and a
        // ConsumeSpeed of 0.5, only 0.3 is removed.
        Quantity -= Mathf.Min(Constants.EOConfig[_configType].ConsumeSpeed, Quantity);
        RefreshAnim();

        switch (_toyType) {
            case ToyType.Bear:
                pet.Level.XP += Constants.RewardXp[RewardXPType.PlayBear];
                break;
            case ToyType.Ball:
                pet.Level.XP += Constants.RewardXp[RewardXPType.PlayBall];
                break;
            case ToyType.Duck:
                pet.Level.XP += Constants.RewardXp[RewardXPType.PlayDuck];
                break;
            case ToyType.Frog:
                pet.Level.XP += Constants.RewardXp[RewardXPType.PlayFrog];
                break;
            case ToyType.Hedgehog:
                pet.Level.XP += Constants.RewardXp[RewardXPType.PlayHedgehog];
                break;
            default:
                Debug.Log("missing reward for: " + _toyType);
                break;
        }

        float fun = pet.AttributeManager[AttributeType.Fun].Value;

        // Ends the interaction when Fun is exactly 1.0, when Fun is above 0.6 and a random draw
        // falls below 1 - Attention, or while fixing. The random chance is 9% for Bear and zero
        // for Hedgehog.
        if (fun == 1.0f || ((fun > 0.6f && Random.value < (1.0f - Attention)) || IsFixing)) {
            IsOccupied = false;
            return false;
        }

        return true;
    }

    private void RefreshAnim() {
        if (_packedSprite == null) {
            _packedSprite = transform.FindChild("Adjust").FindChild("Sprite").GetComponent<PackedSprite>();
        }
        // Thresholds: with a FullQuantity of 10, a Quantity of 0 shows empty, 4.9 shows half and 5
        // shows full.
        if (Quantity <= 0.0f) {
            _packedSprite.PlayAnim("empty");
        } else if (Quantity < 0.5f * FullQuantity) {
            _packedSprite.PlayAnim("half");
        } else {
            _packedSprite.PlayAnim("full");
        }
    }

    public void Pass(Pet pet) {
        foreach (AttributeChange attributeChange in PassAttributeChanges) {
            attributeChange.Change(pet.AttributeManager, 1.0f);
        }
    }

    public ActionType ActionType {
        get { return ActionType.Play; }
    }

    public float Attention {
        get {
            switch (_toyType) {
                case ToyType.Bear:
                    return 0.91f;
                case ToyType.Ball:
                    return 0.94f;
                case ToyType.Duck:
                    return 0.96f;
                case ToyType.Frog:
                    return 0.98f;
                case ToyType.Hedgehog:
                    return 1.0f;
                default:
                    return 1.0f;
            }
        }
    }

    public bool IsBlock {
        get { return false; }
    }

    public IList<AttributeChange> UseAttributeChanges {
        get { return Constants.EOConfig[_configType].UseAttributeChanges; }
    }

    public IList<AttributeChange> PassAttributeChanges {
        get { return Constants.EOConfig[_configType].PassAttributeChanges; }
    }

    public Transform MyTransform {
        get { return transform; }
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

    public bool IsOccupied {
        // Fixing counts as occupied whatever the flag set by ResetInteraction and Interact says.
        get { return IsFixing || _isOccupied; }
        private set { _isOccupied = value; }
    }

    public int[] SpaceCellsUsedInGrid {
        get { return new int[] {1, 1}; }
    }

    public IList<Cell> CellsUsedInGrid { get; set; }

    public void ResetInteraction() {
        IsOccupied = true;
    }

    public Vector3 AdjustPosition {
        // Shifts the toy 40 units to the left, giving (-40, 0, 0).
        get { return Vector3.left*40.0f; }
    }

    public float AdjustZDepth {
        get { return -1.0f; }
    }

    #endregion

    #region IEraser interface member

    public void Delete() {
        Destroy(gameObject);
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

    private void Update() {
        if (IsFixing) {
            // Each frame while fixing, the helper advances the repair at this position and the
            // sprite follows the new Quantity.
            FixHelper.FixStep(transform.position);
            RefreshAnim();
        }
    }

    #endregion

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

        // Quantity is restored after placement, and _fromMemento then stops Start from resetting
        // it to full.
        Quantity = eoMemento.Quantity;
        _fromMemento = true;

        var consumed = GameLogic.Instance.TimeManager.Consumed;
        // Time the toy could have been played while away, capped by what is left. With Quantity
        // 10, ConsumeSpeed 2 and 3 units of Fun time, time is 3, leaving Quantity 4 and 0 units of
        // Fun time. With 8 units, time is 5, leaving Quantity 0 and 3 units in consumed.
        float time = Mathf.Min(consumed[AttributeType.Fun], Quantity/Constants.EOConfig[_configType].ConsumeSpeed);
        Quantity -= (time*Constants.EOConfig[_configType].ConsumeSpeed);
        consumed[AttributeType.Fun] -= time;
        RefreshAnim();
    }

    public IMemento CreateMemento() {
        // Reports Quantity / ConsumeSpeed as available Fun time, looking up ConsumeSpeed through
        // MyConfigType rather than _configType.
        GameLogic.Instance.TimeManager.AddHaveQuantity(AttributeType.Fun, Quantity / Constants.EOConfig[MyConfigType].ConsumeSpeed);
        int x = int.MinValue;
        int y = int.MinValue;
        foreach (var cell in CellsUsedInGrid) {
            if (x < cell.Column.Id) x = cell.Column.Id;
            if (y < cell.Id) y = cell.Id;
        }

        return new EOMemento(EOType.Toy, _toyType, x, y, Quantity);
    }

    #endregion
}
