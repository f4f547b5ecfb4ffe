/*
 * Represents a grid obstacle that blocks its cell, always reports itself as occupied and can never
 * be used, so Interact, Pass and ResetInteraction do nothing. SetMemento restores it from an
 * EOMemento onto a single grid cell and links that cell back to it. CreateMemento writes that cell
 * back out, together with the obstacle type and the boundary flag. Whether it can be moved depends
 * on the boundary flag, and whether it can be deleted depends on which grid column it sits in.
 */
using System;
using System.Collections.Generic;
using FrozenFramework.Patterns;
using UnityEngine;
using Object = UnityEngine.Object;

public class Obstacle_EO : MonoBehaviour, IBoundaryObstacle, IEnvironmentObject {
    public ObstacleType _obstacleType;

    #region IEnvironmentObject interface members

    public void ResetInteraction() {
    }

    public bool Interact(Pet pet) {
        return false;
    }

    public void Pass(Pet pet) {
    }

    public ActionType ActionType {
        get { return ActionType.None; }
    }

    public float Attention {
        get { return 1.0f; }
    }

    public bool IsBlock {
        get { return true; }
    }

    public bool IsOccupied {
        get { return true; }
    }

    public bool CanUse {
        get { return false; }
    }

    public bool CanMove {
        // Boundary obstacles report false here; the flag is set by SetMemento or by any caller
        // through the public setter.
        get { return !IsBoundaryObstacle; }
    }

    public bool CanDelete {
        get {
            // Only the first used cell is checked, which covers the 1x1 footprint. An obstacle in
            // the grid's leftmost or rightmost column cannot be deleted. CellsUsedInGrid must
            // already be set, as SetMemento does, or indexing it throws.
            int column = CellsUsedInGrid[0].Column.Id;
            if (column == Grid.Instance.Columns.LeftIndex || column == Grid.Instance.Columns.RightIndex) return false;
            return true;
        }
    }

    public IList<AttributeChange> UseAttributeChanges {
        get { return null; }
    }

    public IList<AttributeChange> PassAttributeChanges {
        get { return null; }
    }

    public Transform MyTransform {
        get { return transform; }
    }

    public int[] SpaceCellsUsedInGrid {
        get { return new int[] {1, 1}; }
    }

    public IList<Cell> CellsUsedInGrid { get; set; }

    public Vector3 AdjustPosition {
        get { return Vector3.zero; }
    }

    public float AdjustZDepth {
        get { return 0.0f; }
    }

    #endregion

    #region IObstacle Interface Member

    public bool IsBoundaryObstacle { get; set; }
    public void Delete() {
        Destroy(gameObject);
    }

    #endregion

    public void SetMemento(IMemento memento) {
        transform.parent = Grid.Instance.transform;

        var eoMemento = (EOMemento)memento;
        IsBoundaryObstacle = eoMemento.IsBoundaryObstacle;
        Cell cell = Grid.Instance.Columns[eoMemento.X].Cells[eoMemento.Y];
        IList<Cell> cellsUsed = Grid.Instance.GetClosestGrid(cell.Position.x, cell.Position.y, false,
                                                             SpaceCellsUsedInGrid[0], SpaceCellsUsedInGrid[1]);
        foreach (var cells in cellsUsed) {
            cells.EnvironmentObject = this;
        }
        CellsUsedInGrid = cellsUsed;
        Vector2 position = Grid.CellsPositionMean(cellsUsed);
        transform.position = (Vector3)position + new Vector3(0.0f, 0.0f, Grid.Instance.ZDepth(position.y + AdjustZDepth));
    }

    public IMemento CreateMemento() {
        // Seeding with int.MinValue and keeping the largest column and cell ids gives the single
        // cell's coordinates for a 1x1 footprint. For cells (3,5) and (4,6) it would give (4,6).
        // An empty list leaves both values at int.MinValue.
        int x = int.MinValue;
        int y = int.MinValue;
        foreach (var cell in CellsUsedInGrid) {
            if (x < cell.Column.Id) x = cell.Column.Id;
            if (y < cell.Id) y = cell.Id;
        }

        return new EOMemento(EOType.Obstacle, _obstacleType, IsBoundaryObstacle, x, y);
    }
}
