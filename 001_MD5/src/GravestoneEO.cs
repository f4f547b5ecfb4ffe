/*
 * A grid object that shows a name label and plays no part in pet behaviour. Interact always
 * returns false, and the object is always occupied, cannot be used or moved, and carries no
 * attribute changes. SetMemento puts it back on the grid and restores the label text.
 * CreateMemento saves that text with the largest column and cell ids of its footprint. Unlike the
 * food objects, it reports nothing to the time manager.
 */
using System.Collections.Generic;
using FrozenFramework.Game;
using FrozenFramework.Patterns;
using UnityEngine;

public class GravestoneEO : MonoBehaviour, IEnvironmentObject, IOriginator
{
    public SpriteText _lbl_Name;
    
    private void Start()
    {
        
    }
    
    public bool Interact(Pet pet)
    {
        return false;
    }
    
    public ActionType ActionType { get { return ActionType.None; } }
    
    public IList<AttributeChange> UseAttributeChanges { get { return null; } }
    
    public float Attention { get { return 0f; } }
    
    public Transform MyTransform { get { return transform; } }
    
    public bool IsBlock { get { return true; } }
    
    public IList<AttributeChange> PassAttributeChanges { get { return null; } }
    
    public void Pass(Pet pet)
    {
        
    }
    
    /// <summary>
    /// Constantly occupied, so ResetInteraction has nothing to set.
    /// </summary>
    public bool IsOccupied { get { return true; } }
    
    public bool CanMove { get { return false; } }
    
    public bool CanDelete { get { return true; } }
    
    public bool CanUse { get { return false; } }
    
    public int[] SpaceCellsUsedInGrid { get { return new int[] { 1, 1 }; } }
    
    public IList<Cell> CellsUsedInGrid { get; set; }
    
    public void ResetInteraction() { }
    
    public Vector3 AdjustPosition { get { return Vector3.zero; } }
    
    public float AdjustZDepth { get { return 0f; } }
    
    /// <summary>
    /// Sets the displayed name directly. This text is what CreateMemento saves.
    /// </summary>
    public void Reset(string name)
    {
        _lbl_Name.Text = name;
    }
    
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
        // The name comes from the memento here, so a restored gravestone shows its saved name
        // without a call to Reset.
        _lbl_Name.Text = m.Name;
    }
    
    public IMemento CreateMemento()
    {
        // With an empty CellsUsedInGrid, both ids stay int.MinValue.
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
        return new EOMemento(EOType.Gravestone, x, y, _lbl_Name.Text);
    }
}
