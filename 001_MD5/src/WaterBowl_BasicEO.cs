/*
 * A drinkable water bowl that sits on the grid and whose fill level lives in a FixHelper created
 * on first use. Each Interact drains one drink, applies the configured attribute changes and XP,
 * and decides whether the pet keeps drinking. RefreshAnim maps the level to an empty, half or full
 * sprite, and Update advances a refill each frame while one is running. SetMemento places the bowl
 * on its saved cell and takes offline thirst out of the restored level. CreateMemento reports the
 * remaining drinks to TimeManager and saves the highest occupied column and cell ids.
 */
using System.Collections.Generic;
using FrozenFramework.Patterns;
using UnityEngine;

public class WaterBowl_BasicEO : MonoBehaviour, IEnvironmentObject, IQuantity, IOriginator
{
    private const ConfigType MyConfigType = ConfigType.WaterBowl_Basic;

    #region Fields
    /// <summary>
    /// Set by SetMemento so that Start keeps the restored level instead of filling the bowl.
    /// </summary>
    private bool _fromMemento;
    private PackedSprite _packedSprite;
    private FixHelper _fixHelper;
    /// <summary>
    /// The pet's own claim on the bowl. IsOccupied also reports true whenever a refill is running.
    /// </summary>
    private bool _isOccupied;
    #endregion
    #region Properties

    /// <summary>
    /// Built lazily so that Start, SetMemento and Interact all read and write the same Quantity,
    /// whichever of them runs first.
    /// </summary>
    private FixHelper FixHelper
    {
        get
        {
            if (_fixHelper == null)
            {
                _fixHelper = new FixHelper(this, FixType.FillWater, RewardCoinType.FillWaterBasic, MyConfigType);
            }
            return _fixHelper;
        }
    }
    #endregion

    #region Unity messgaes

    private void Start()
    {
        if (!_fromMemento)
        {
            Quantity = FullQuantity;
        }
        // Assumes a child object named "Sprite". RefreshAnim repeats this lookup because
        // SetMemento can call it before Start has run.
        _packedSprite = transform.FindChild("Sprite").GetComponent<PackedSprite>();
        RefreshAnim();
    }
    #endregion
    #region IEnvironmentObject Implementation

    /// <summary>
    /// Returns true to keep the pet drinking and false to release the bowl. An empty bowl always
    /// releases and clears the claim.
    /// </summary>
    public bool Interact(Pet pet)
    {
        if (Quantity <= 0)
        {
            RefreshAnim();
            IsOccupied = false;
            return false;
        }

        // The Min clamp keeps Quantity from going negative. With ConsumeSpeed 2 and Quantity 1.5,
        // the bowl drops to 0.
        Quantity -= Mathf.Min(Constants.EOConfig[MyConfigType].ConsumeSpeed, Quantity);
        RefreshAnim();
        foreach (AttributeChange attributeChange in UseAttributeChanges)
        {
            attributeChange.Change(pet.AttributeManager);
        }
        pet.Level.XP += Constants.RewardXp[RewardXPType.WaterBasic];

        float value = pet.AttributeManager[AttributeType.Thirst].Value;
        // The pet stops when thirst is exactly 1, when a refill has started, or by chance once
        // thirst passes 0.6. With Attention 0.95 that chance is 5% per drink.
        if (value == 1f || (value > 0.6f && Random.value < 1 - Attention) || IsFixing)
        {
            IsOccupied = false;
            return false;
        }
        return true;
    }
    /// <summary>
    /// With FullQuantity 10: a level of 0 shows "empty", 4.9 shows "half", and 5 or more shows
    /// "full".
    /// </summary>
    private void RefreshAnim()
    {
        if (_packedSprite == null)
        {
            _packedSprite = transform.FindChild("Sprite").GetComponent<PackedSprite>();
        }
        if (Quantity <= 0)
        {
            _packedSprite.PlayAnim("empty");
        }
        else if (Quantity < 0.5f * FullQuantity)
        {
            _packedSprite.PlayAnim("half");
        }
        else
        {
            _packedSprite.PlayAnim("full");
        }
    }
    public ActionType ActionType
    {
        get { return ActionType.Drink; }
    }
    public IList<AttributeChange> UseAttributeChanges
    {
        get { return Constants.EOConfig[MyConfigType].UseAttributeChanges; }
    }
    public float Attention
    {
        get { return 0.95f; }
    }


    public Transform MyTransform
    {
        get { return transform; }
    }

    public bool IsBlock
    {
        get { return true; }
    }

    public IList<AttributeChange> PassAttributeChanges
    {
        get
        {
            return Constants.EOConfig[MyConfigType].PassAttributeChanges;
        }
    }

    /// <summary>
    /// Applies each pass change with the extra argument 1f, and does not touch Quantity.
    /// </summary>
    public void Pass(Pet pet)
    {
        foreach (var attributeChange in PassAttributeChanges)
        {
            attributeChange.Change(pet.AttributeManager, 1f);
        }
    }

    public bool IsOccupied
    {
        get
        {
            return IsFixing || _isOccupied;
        }
        private set
        {
            _isOccupied = value;
        }
    }

    public bool CanMove
    {
        get { return true; }
    }

    public bool CanDelete
    {
        get { return true; }
    }

    public bool CanUse
    {
        get { return true; }
    }

    /// <summary>
    /// A one-by-one footprint, passed to GetClosestGrid in SetMemento.
    /// </summary>
    public int[] SpaceCellsUsedInGrid
    {
        get { return new[] { 1, 1 }; }
    }

    public IList<Cell> CellsUsedInGrid
    {
        get;
        set;
    }

    /// <summary>
    /// Marks the bowl as claimed. Interact clears the claim when it returns false.
    /// </summary>
    public void ResetInteraction()
    {
        IsOccupied = true;
    }

    public Vector3 AdjustPosition
    {
        get { return Vector3.left * 40f; }
    }

    public float AdjustZDepth
    {
        get { return -14f; }
    }

    #endregion
    #region IQuantity Implementation

    public float FullQuantity
    {
        get
        {
            return FixHelper.FullQuantity;
        }
    }

    public float Quantity
    {
        get
        {
            return FixHelper.Quantity;
        }
        set
        {
            FixHelper.Quantity = value;
        }
    }
    #endregion
    #region IFixable Impelementation

    public FixType FixType
    {
        get
        {
            return FixHelper.FixType;
        }
    }

    public void Fix()
    {
        FixHelper.Fix();
    }

    public bool IsFixing
    {
        get
        {
            return FixHelper.IsFixing;
        }
    }
    #endregion

    #region IDeletable Impelementation
    public void Delete()
    {
        Destroy(gameObject);
    }
    #endregion
    #region IOriginator Implementation

    public void SetMemento(IMemento memento)
    {
        transform.parent = Grid.Instance.transform;
        var eoMemento = (EOMemento)memento;
        // Looks up the saved cell so its position can be snapped to the nearest free grid area.
        var savedCell = Grid.Instance.Columns[eoMemento.X].Cells[eoMemento.Y];
        CellsUsedInGrid = Grid.Instance.GetClosestGrid(savedCell.Position.x, savedCell.Position.y, false, SpaceCellsUsedInGrid[0], SpaceCellsUsedInGrid[1]);
        foreach (var cell in CellsUsedInGrid)
        {
            cell.EnvironmentObject = this;
        }
        Vector2 mean = Grid.CellsPositionMean(CellsUsedInGrid);
        // Depth comes from the mean y plus AdjustZDepth (-14).
        transform.position = (Vector3)mean + new Vector3(0f, 0f, Grid.Instance.ZDepth(mean.y + AdjustZDepth));
        Quantity = eoMemento.Quantity;
        _fromMemento = true;
        IDictionary<AttributeType, float> consumed = GameLogic.Instance.TimeManager.Consumed;
        // Measured in drinks: the smaller of the pending offline thirst and the drinks left. With
        // Quantity 10, ConsumeSpeed 2 and 3 pending, this is 3. Quantity then falls by 3*2-1 to 5,
        // and pending thirst drops to 0.
        float finishedConsumed = Mathf.Min(consumed[AttributeType.Thirst], Quantity / Constants.EOConfig[MyConfigType].ConsumeSpeed);
        Quantity -= finishedConsumed * Constants.EOConfig[MyConfigType].ConsumeSpeed - 1;
        consumed[AttributeType.Thirst] -= finishedConsumed;
        RefreshAnim();
    }

    public IMemento CreateMemento()
    {
        // The remaining level is reported in drinks. With Quantity 8 and ConsumeSpeed 2, this is
        // 4.
        GameLogic.Instance.TimeManager.AddHaveQuantity(AttributeType.Thirst, Quantity / Constants.EOConfig[MyConfigType].ConsumeSpeed);
        var maxX = int.MinValue;
        var maxY = int.MinValue;
        // With a one-cell footprint this saves the single cell's ids. An empty list would leave
        // both ids at int.MinValue.
        foreach (var cell in CellsUsedInGrid)
        {
            if (maxX < cell.Column.Id)
            {
                maxX = cell.Column.Id;
            }
            if (maxY < cell.Id)
            {
                maxY = cell.Id;
            }
        }
        return new EOMemento(EOType.WaterBowl_Basic, maxX, maxY, Quantity);
    }

    #endregion
    /// <summary>
    /// Runs only while a refill is active. Each frame's step gets the bowl's world position and the
    /// sprite is refreshed.
    /// </summary>
    private void Update()
    {
        if (IsFixing)
        {
            FixHelper.FixStep(transform.position);
            RefreshAnim();
        }
    }

}
