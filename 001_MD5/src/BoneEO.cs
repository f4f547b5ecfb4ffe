/*
 * A bone the pet can eat. Each Interact call removes up to one consume step of Quantity and
 * applies the configured attribute changes and XP. Once the bone is empty, the call unlinks it
 * from its grid cells and plays its delete animation. SetMemento puts it back on the grid and
 * restores Quantity, and it must run before Start, or Start refills it. CreateMemento reports the
 * remaining consume steps to the time manager and saves the largest column and cell ids of its
 * footprint.
 */
using System.Collections.Generic;
using UnityEngine;
using FrozenFramework.Patterns;

public class BoneEO : MonoBehaviour, IEnvironmentObject, IQuantity, IOriginator
{
    private const ConfigType MyConfigType = ConfigType.Bone;
    /// <summary>
    /// Set by SetMemento so that Start keeps the restored Quantity instead of refilling to
    /// FullQuantity.
    /// </summary>
    private bool _fromMemento = false;
    private bool _isOccupied = false;
    
    private void Start()
    {
        if (!_fromMemento)
        {
            // A newly placed bone starts full at 100.
            Quantity = FullQuantity;
        }
    }
    
    public bool Interact(Pet pet)
    {
        if (Quantity <= 0f)
        {
            // An empty bone clears itself from every cell it holds before the removal animation
            // plays, so the grid no longer points at it.
            foreach (Cell cell in CellsUsedInGrid)
            {
                cell.EnvironmentObject = null;
            }
            animation.Play("DeleteEO");
            return false;
        }
        // Min caps the bite at what is left. With Quantity 3 and a ConsumeSpeed of 5, only 3 is
        // taken and Quantity ends at 0.
        Quantity -= Mathf.Min(Constants.EOConfig[MyConfigType].ConsumeSpeed, Quantity);
        foreach (AttributeChange change in UseAttributeChanges)
        {
            change.Change(pet.AttributeManager);
        }
        pet.Level.XP += Constants.RewardXp[RewardXPType.EatBone];
        float newHungerValue = pet.AttributeManager[AttributeType.Hunger].Value;
        // Returning false ends the eating when hunger is exactly 1. IsFixing is always false here,
        // so only the hunger test applies.
        if (newHungerValue == 1f || IsFixing)
        {
            IsOccupied = false;
            return false;
        }
        return true;
    }
    
    public ActionType ActionType { get { return ActionType.Eat; } }
    
    public IList<AttributeChange> UseAttributeChanges
    {
        get { return Constants.EOConfig[MyConfigType].UseAttributeChanges; }
    }
    
    public float Attention { get { return 1f; } }
    
    public Transform MyTransform { get { return transform; } }
    
    public bool IsBlock { get { return true; } }
    
    public IList<AttributeChange> PassAttributeChanges
    {
        get { return Constants.EOConfig[MyConfigType].PassAttributeChanges; }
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
        // IsFixing is constantly false for a bone, so this is just _isOccupied.
        get { return IsFixing || _isOccupied; }
        private set { _isOccupied = value; }
    }
    
    public bool CanMove { get { return true; } }
    
    public bool CanDelete { get { return true; } }
    
    public bool CanUse { get { return true; } }
    
    public int[] SpaceCellsUsedInGrid { get { return new int[] { 1, 1 }; } }
    
    public IList<Cell> CellsUsedInGrid { get; set; }
    
    public void ResetInteraction() 
    { 
        // Marks the bone as taken again. Interact clears the flag when the pet stops eating.
        IsOccupied = true; 
    }
    
    public Vector3 AdjustPosition { get { return Vector3.right * 35f; } }
    
    public float AdjustZDepth { get { return 0f; } }
    
    public void Delete()
    {
        Destroy(gameObject);
    }
    
    public void SetMemento(IMemento memento)
    {
        // The object is re-parented under the grid, then placed on a 1 by 1 area near the saved
        // cell, and registered as that area's environment object.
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
        // Z comes from the grid's depth for the area's mean y plus AdjustZDepth, which is 0 here.
        transform.position = (Vector3)position + new Vector3(0f, 0f, 
            Grid.Instance.ZDepth(position.y + AdjustZDepth)
        );
        Quantity = m.Quantity;
        _fromMemento = true;
    }
    
    public IMemento CreateMemento()
    {
        // Remaining food is reported in consume steps. For example, Quantity 50 with ConsumeSpeed
        // 10 adds 5 to the hunger supply.
        GameLogic.Instance.TimeManager.AddHaveQuantity(AttributeType.Hunger, 
            Quantity / Constants.EOConfig[MyConfigType].ConsumeSpeed
        );
        // The saved anchor is the largest column id and the largest cell id among the used cells.
        // An empty list leaves both at int.MinValue.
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
        return new EOMemento(EOType.Bone, x, y, Quantity);
    }
    
    public float FullQuantity { get { return 100f; } }

    public float Quantity { get; set; }

    public FixType FixType { get { return FixType.None; } }

    public void Fix()
    {

    }
    
    public bool IsFixing { get { return false; } }

    private void Update()
    {
        
    }
}
