/*
 * Models a poo pile on the grid. Using it adds 1.0 to the pet's Poo attribute and always ends the
 * interaction, and walking over it lowers Health and Cleaning. A tap spawns clean and dust
 * effects, and when the clean effect closes the pile is removed and pays a fixed coin reward.
 * SetMemento places the pile on one grid cell and links that cell back to it, and CreateMemento
 * saves that cell.
 */
using System;
using System.Collections.Generic;
using FrozenFramework.Patterns;
using UnityEngine;
using Object = UnityEngine.Object;

public class PooEO : MonoBehaviour, IEnvironmentObject, ITapAction {
    #region Private fields

    private bool _deleted;

    /// <summary>
    /// Poo change of 1.0, applied once per Interact call.
    /// </summary>
    private readonly IList<AttributeChange> _useAttributeChanges = new[] {
                                                                             new AttributeChange(AttributeType.Poo, 1.0f)
                                                                         };

    /// <summary>
    /// Applied on every pass: Health -0.03 and Cleaning -0.05, each scaled by 1.0 in Pass.
    /// </summary>
    private readonly IList<AttributeChange> _passAttributeChanges = new[] {
                                                                              new AttributeChange(
                                                                                  AttributeType.Health, -0.03f),
                                                                              new AttributeChange(
                                                                                  AttributeType.Cleaning, -0.05f)
                                                                          };

    private GameObject _dust;

    #endregion

    #region Private methods

    private void Start() {
    }

    #endregion

    #region IEnvironmentObject interface members

    /// <summary>
    /// Applies the use changes and always returns false. Unlike the puddle, it makes no check for a
    /// deleted pile.
    /// </summary>
    public bool Interact(Pet pet) {
        foreach (AttributeChange attributeChange in _useAttributeChanges) {
            attributeChange.Change(pet.AttributeManager);
        }
        return false;
    }

    public ActionType ActionType {
        get { return ActionType.Poo; }
    }

    public IList<AttributeChange> UseAttributeChanges {
        get { return _useAttributeChanges; }
    }

    public float Attention {
        get { return 1.0f; }
    }

    public Transform MyTransform {
        get { return transform; }
    }

    public bool IsBlock {
        get { return false; }
    }

    public IList<AttributeChange> PassAttributeChanges {
        get { return _passAttributeChanges; }
    }

    public void Pass(Pet pet) {
        foreach (AttributeChange attributeChange in _passAttributeChanges) {
            attributeChange.Change(pet.AttributeManager, 1.0f);
        }
    }

    public bool IsOccupied { get; private set; }

    public bool CanMove {
        get { return false; }
    }

    public bool CanDelete {
        get { return false; }
    }

    public bool CanUse {
        get { return true; }
    }

    public void DoTapAction() {
        if (_deleted) return;
        // The flag is set before the effects are spawned, so repeated taps create only one clean
        // effect and one dust object.
        _deleted = true;
        var cleaning = (GameObject)Instantiate(GamePrefabs.Instance._fx_Clean,
                                               transform.position + new Vector3(20, 35, -1), Quaternion.identity);
        cleaning.transform.parent = Grid.Instance.transform;
        // Clean is deferred to the effect's ClosingList; until the effect closes, the pile and its
        // cell link stay in place.
        cleaning.GetComponent<CleanEffect>().ClosingList.Add(Clean);
        _dust = (GameObject)Instantiate(GamePrefabs.Instance._fx_DustPrefab,
                                        transform.position + new Vector3(0, 0, -5), Quaternion.identity);
        _dust.transform.parent = Grid.Instance.transform;
    }

    private void Clean() {
        // The reward is the fixed CleanPoo value and is not scaled by use, unlike the pee puddle's
        // reward.
        int paws = Convert.ToInt32(Constants.RewardCoin[RewardCoinType.CleanPoo]);
        GameLogic.Instance.ExplodePaws(transform.position, paws);
        var cell = Grid.Instance.GetClosestCell(transform.position.x, transform.position.y, false);
        // The nearest cell is unlinked before the object is destroyed, so the grid no longer
        // reports this object there.
        cell.EnvironmentObject = null;
        Destroy(_dust);
        Destroy(gameObject);
        // Unity's Destroy takes effect at the end of the frame, so this mission update still runs
        // after the call above.
        GameLogic.MissionManager.Update(MissionEventType.Collected_Poo);
    }

    public int[] SpaceCellsUsedInGrid {
        get { return new int[] {1, 1}; }
    }

    public IList<Cell> CellsUsedInGrid { get; set; }

    public void ResetInteraction() {
        // Replays the PooFall clip on the Adjust/Sprite child; no counter is reset.
        transform.FindChild("Adjust").FindChild("Sprite").animation.Play("PooFall");
    }

    public Vector3 AdjustPosition {
        get { return Vector3.zero; }
    }

    public float AdjustZDepth {
        get { return 1.0f; }
    }

    #endregion

    #region IEraser interface member

    public void Delete() {
    }

    #endregion

    #region IMementoable Interface Member

    public void SetMemento(IMemento memento) {
        transform.parent = Grid.Instance.transform;
        var eoMemento = (EOMemento)memento;
        // X and Y index the column and the cell within it, and GetClosestGrid with the 1x1
        // footprint picks the cells to claim.
        Cell cell = Grid.Instance.Columns[eoMemento.X].Cells[eoMemento.Y];
        IList<Cell> cellsUsed = Grid.Instance.GetClosestGrid(cell.Position.x, cell.Position.y, false,
                                                             SpaceCellsUsedInGrid[0], SpaceCellsUsedInGrid[1]);
        foreach (Cell cells in cellsUsed) {
            cells.EnvironmentObject = this;
        }
        CellsUsedInGrid = cellsUsed;
        Vector2 position = Grid.CellsPositionMean(cellsUsed);
        transform.position = (Vector3)position + new Vector3(0.0f, 0.0f, Grid.Instance.ZDepth(position.y + AdjustZDepth));
    }

    public IMemento CreateMemento() {
        // Seeding with int.MinValue lets the loop keep the largest ids; an empty CellsUsedInGrid
        // would save int.MinValue for both.
        int x = int.MinValue;
        int y = int.MinValue;
        foreach (Cell cell in CellsUsedInGrid) {
            if (x < cell.Column.Id) x = cell.Column.Id;
            if (y < cell.Id) y = cell.Id;
        }

        return new EOMemento(EOType.Poo, x, y);
    }

    #endregion
}
