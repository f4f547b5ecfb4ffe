/*
 * A food bowl the pet eats from, removing one consume step per Interact call. Its Quantity and
 * capacity are held by a FixHelper created on first use, which also performs refills. After each
 * Quantity change, RefreshAnim selects the empty, half or full animation. SetMemento places the
 * bowl back on the grid and subtracts its share of offline eating from the time manager's shared
 * Consumed tally. CreateMemento reports remaining steps to the same manager. SetMemento must come
 * before Start, since Start otherwise refills the bowl.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FrozenFramework.Patterns;

public class FoodBowl_MetallicEO : MonoBehaviour, IEnvironmentObject, IQuantity, IOriginator
{
    private const ConfigType MyConfigType = ConfigType.FoodBowl_Metallic;
    private bool _fromMemento = false;
    private PackedSprite _packedSprite;
    private FixHelper _fixHelper;
    private bool _isOccupied = false;
    
    /// <summary>
    /// The helper is created lazily because Quantity lives inside it, and SetMemento can touch
    /// Quantity before Start.
    /// </summary>
    private FixHelper FixHelper
    {
        get
        {
            if (_fixHelper == null)
            {
                _fixHelper = new FixHelper(this, FixType.FillFood, 
                    RewardCoinType.FillFoodMetallic, MyConfigType
                );
            }
            return _fixHelper;
        }
    }
    
    private void Start()
    {
        if (!_fromMemento)
        {
            Quantity = FullQuantity;
        }
        _packedSprite = transform.FindChild("Sprite").
            GetComponent<PackedSprite>();
        RefreshAnim();
    }
    
    public bool Interact(Pet pet)
    {
        // An empty bowl shows the empty sprite and frees the pet without changing any attribute.
        if (Quantity <= 0f)
        {
            _packedSprite.PlayAnim("empty");
            IsOccupied = false;
            return false;
        }
        // Min limits the bite to what is left, so Quantity stays at or above zero.
        Quantity -= Mathf.Min(
            Constants.EOConfig[MyConfigType].ConsumeSpeed, Quantity
        );
        RefreshAnim();
        foreach (AttributeChange change in UseAttributeChanges)
        {
            change.Change(pet.AttributeManager);
        }
        pet.Level.XP += Constants.RewardXp[RewardXPType.EatFoodMetallic];
        float newHungerValue = pet.AttributeManager[AttributeType.Hunger].Value;
        // Eating stops at hunger exactly 1 or while refilling. Once hunger passes 0.6, each step
        // may also stop it with chance 1 - Attention, which is 0.03 here, about three steps in a
        // hundred.
        if (newHungerValue == 1f || (newHungerValue > 0.6f && UnityEngine.Random.value < 
            1f - Attention) || IsFixing)
        {
            IsOccupied = false;
            return false;
        }
        return true;
    }
    
    private void RefreshAnim()
    {
        // The sprite is fetched here too because SetMemento calls this method before Start has
        // stored it.
        if (_packedSprite == null)
        {
            _packedSprite = transform.FindChild("Sprite").
                GetComponent<PackedSprite>();
        }
        // If FullQuantity were 100, Quantity 0 would play empty, 25 half, and 60 full.
        if (Quantity <= 0f)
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
    
    public ActionType ActionType { get { return ActionType.Eat; } }
    
    public IList<AttributeChange> UseAttributeChanges
    {
        get { return Constants.EOConfig[MyConfigType].
            UseAttributeChanges; }
    }
    
    public float Attention { get { return 0.97f; } }
    
    public Transform MyTransform { get { return transform; } }
    
    public bool IsBlock { get { return true; } }
    
    public IList<AttributeChange> PassAttributeChanges
    {
        get { return Constants.EOConfig[MyConfigType].
            PassAttributeChanges; }
    }
    
    public void Pass(Pet pet)
    {
        foreach (AttributeChange change in PassAttributeChanges)
        {
            change.Change(pet.AttributeManager, 1f);
        }
    }
    
    public bool IsOccupied
    {
        // While refilling, the bowl reports itself occupied whatever _isOccupied says.
        get { return IsFixing || _isOccupied; }
        private set { _isOccupied = value; }
    }
    
    public bool CanMove { get { return true; } }
    
    public bool CanDelete { get { return true; } }
    
    /// <summary>
    /// The bowl is usable only while it still holds food.
    /// </summary>
    public bool CanUse { get { return Quantity > 0f; } }
    
    public int[] SpaceCellsUsedInGrid { get { return new int[] { 1, 1 }; } }
    
    public IList<Cell> CellsUsedInGrid { get; set; }
    
    public float FullQuantity { get { return FixHelper.FullQuantity; } }
    
    public float Quantity 
    {
        get { return FixHelper.Quantity; }
        set { FixHelper.Quantity = value; }
    }
    
    public FixType FixType { get { return FixHelper.FixType; } }
    
    public void Fix()
    {
        FixHelper.Fix();
    }
    
    public bool IsFixing { get { return FixHelper.IsFixing; } }
    
    public void ResetInteraction() 
    { 
        IsOccupied = true; 
    }
    
    public Vector3 AdjustPosition { get { return Vector3.right * 35f; } }
    
    public float AdjustZDepth { get { return -14f; } }
    
    public void Delete()
    {
        Destroy(gameObject);
    }
    
    public void SetMemento(IMemento memento)
    {
        transform.parent = Grid.Instance.transform;
        EOMemento m = (EOMemento)memento;
        Cell c = Grid.Instance.Columns[m.X].Cells[m.Y];
        IList<Cell> closestGrid = Grid.Instance.GetClosestGrid(
            c.Position.x, 
            c.Position.y, 
            false, 
            SpaceCellsUsedInGrid[0], 
            SpaceCellsUsedInGrid[1]
        );
        foreach (Cell cell in closestGrid)
        {
            cell.EnvironmentObject = this;
        }
        CellsUsedInGrid = closestGrid;
        Vector2 position = Grid.CellsPositionMean(closestGrid);
        transform.position = (Vector3)position + new Vector3(0f, 0f, 
            Grid.Instance.ZDepth(position.y + AdjustZDepth)
        );
        Quantity = m.Quantity;
        _fromMemento = true;
        // Consumed holds offline hunger in consume steps and is shared across restored objects.
        // This bowl takes no more steps than its Quantity allows. For example, Quantity 40,
        // ConsumeSpeed 10 and 3 owed steps give min(3, 4) = 3, leaving Quantity 10 and nothing
        // owed.
        IDictionary<AttributeType, float> consumedValues =
            GameLogic.Instance.TimeManager.Consumed;
        float consumedSpeedTimes = Mathf.Min(
            consumedValues[AttributeType.Hunger], Quantity / 
            Constants.EOConfig[MyConfigType].ConsumeSpeed
        );
        Quantity -= consumedSpeedTimes * 
            Constants.EOConfig[MyConfigType].ConsumeSpeed;
        consumedValues[AttributeType.Hunger] -= consumedSpeedTimes;
        RefreshAnim();
    }
    
    public IMemento CreateMemento()
    {
        // Remaining food is reported in the consume-step unit that SetMemento subtracts. For
        // example, Quantity 60 with ConsumeSpeed 10 adds 6.
        GameLogic.Instance.TimeManager.AddHaveQuantity(
            AttributeType.Hunger, Quantity / 
            Constants.EOConfig[MyConfigType].ConsumeSpeed
        );
        // The anchor is the largest column id and cell id across the used cells. Without any
        // cells, both remain int.MinValue.
        int x = int.MinValue;
        int y = int.MinValue;
        foreach (Cell cell in CellsUsedInGrid)
        {
            if (x < cell.Column.Id)
            {
                x = cell.Column.Id;
            }
            if (y < cell.Id)
            {
                y = cell.Id;
            }
        }
        return new EOMemento(EOType.FoodBowl_Metallic, x, y, Quantity);
    }
    
    private void Update()
    {
        // While refilling, FixHelper takes one step per frame at the bowl's position, and the
        // sprite is refreshed after each step.
        if (IsFixing)
        {
            FixHelper.FixStep(transform.position);
            RefreshAnim();
        }
    }
}
