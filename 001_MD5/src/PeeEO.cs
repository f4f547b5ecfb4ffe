/*
 * Models a pee puddle on the grid that a pet can use, that harms pets walking over it, and that
 * the player removes by tapping. Interact counts uses in Times, moves the sprite on to its next
 * animation every fifth use, and adds to the pet's Pee attribute; the same Times later scales the
 * coin reward. DoTapAction marks the puddle deleted and spawns a clean effect and dust. It
 * registers Clean so that the puddle, its dust and its cell link are removed when that effect
 * closes. SetMemento and CreateMemento restore and save its grid cell.
 */
using System;
using System.Collections.Generic;
using FrozenFramework.Patterns;
using UnityEngine;
using Object = UnityEngine.Object;

public class PeeEO : MonoBehaviour, IEnvironmentObject, ITapAction {
    #region Private fields

    /// <summary>
    /// Set by a tap or by Delete; once it is set, Interact refuses use and further taps do nothing.
    /// </summary>
    private bool _deleted;
    /// <summary>
    /// Number of Interact calls since the last ResetInteraction; it drives both the animation stage
    /// and the cleaning reward.
    /// </summary>
    private int Times;
    private PackedSprite _sprite;
    private GameObject _dust;

    private readonly IList<AttributeChange> _useAttributeChanges = new[] {
                                                                             new AttributeChange(AttributeType.Pee, 0.07f)
                                                                         };

    private readonly IList<AttributeChange> _passAttributeChanges = new[] {
                                                                              new AttributeChange(AttributeType.Health,
                                                                                                  -0.01f)
                                                                          };

    #endregion

    #region Private properties

    private PackedSprite Sprite {
        get {
            if (_sprite == null) {
                // Looked up on first access and then cached; this needs a child named Sprite that
                // carries a PackedSprite.
                _sprite = transform.FindChild("Sprite").GetComponent<PackedSprite>();
            }
            return _sprite;
        }
    }

    private void Start() {
    }

    #endregion

    #region IEnvironmentObject interface members

    public bool IsOccupied { get; private set; }

    public bool Interact(Pet pet) {
        if (_deleted) return false;

        // Every fifth use advances to the next animation and stops at the last one, so from
        // animation 0, Times 5, 10 and 15 reach animations 1, 2 and 3 if that many exist.
        Times++;
        if (Times % 5 == 0 && Sprite.CurAnimIndex < Sprite.animations.Length - 1) {
            Sprite.PlayAnim(Sprite.CurAnimIndex + 1);
        }

        foreach (AttributeChange attributeChange in _useAttributeChanges) {
            attributeChange.Change(pet.AttributeManager);
        }

        // Returns false when Pee is exactly 1.0. Above 0.4 it also returns false with a 5% chance
        // per call, since Attention is 0.95. Otherwise it returns true.
        float pee = pet.AttributeManager[AttributeType.Pee].Value;
        if (pee == 1.0f || (pee > 0.4f && UnityEngine.Random.value < (1.0f - Attention))) return false;
        return true;
    }

    public ActionType ActionType {
        get { return ActionType.Pee; }
    }

    public IList<AttributeChange> UseAttributeChanges {
        get { return _useAttributeChanges; }
    }

    public float Attention {
        get { return 0.95f; }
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
        // Setting the flag first means a second tap before the effect closes spawns no second
        // effect or dust.
        _deleted = true;
        var cleaning = (GameObject)Instantiate(GamePrefabs.Instance._fx_Clean,
                                               transform.position + new Vector3(20, 35, -1), Quaternion.identity);
        cleaning.transform.parent = Grid.Instance.transform;
        // Clean is added to the effect's ClosingList instead of running here, so the puddle and
        // its cell link stay in place until the effect closes.
        cleaning.GetComponent<CleanEffect>().ClosingList.Add(Clean);
        // The dust is kept in a field so that Clean can destroy it together with the puddle.
        _dust = (GameObject)Instantiate(GamePrefabs.Instance._fx_DustPrefab,
                                        transform.position + new Vector3(0, 0, -5), Quaternion.identity);
        _dust.transform.parent = Grid.Instance.transform;
    }

    private void Clean() {
        // The reward grows with use: with a base of 10 coins, Times 0 gives 9 and Times 5 gives
        // 14. Convert.ToInt32 rounds to the nearest integer, with ties going to even.
        int paws = Convert.ToInt32(Constants.RewardCoin[RewardCoinType.CleanPee]*(0.9f + 0.1f*Times));
        GameLogic.Instance.ExplodePaws(transform.position, paws);
        // Only the cell nearest the object's position is unlinked, which matches the 1x1
        // footprint.
        var cell = Grid.Instance.GetClosestCell(transform.position.x, transform.position.y, false);
        cell.EnvironmentObject = null;
        Destroy(_dust);
        Destroy(gameObject);
        GameLogic.MissionManager.Update(MissionEventType.Collected_Pee);
    }

    public int[] SpaceCellsUsedInGrid {
        get { return new int[] {1, 1}; }
    }

    public IList<Cell> CellsUsedInGrid { get; set; }

    public void ResetInteraction() {
        // Restarts the count so that later animation steps and the cleaning reward start again
        // from zero.
        Times = 0;
        transform.FindChild("Sprite").animation.Play();
    }

    public Vector3 AdjustPosition {
        get { return Vector3.zero; }
    }

    public float AdjustZDepth {
        get { return 25.0f; }
    }

    #endregion

    #region IEraser interface member

    public void Delete() {
        _deleted = true;
    }

    #endregion

    #region IMementoable Interface Member

    public void SetMemento(IMemento memento) {
        transform.parent = Grid.Instance.transform;
        var eoMemento = (EOMemento)memento;
        // The saved X and Y index a column and a cell within it. The nearest 1x1 block around that
        // cell's position becomes the puddle's cells, and each of them points back at the puddle.
        Cell cell = Grid.Instance.Columns[eoMemento.X].Cells[eoMemento.Y];
        IList<Cell> cellsUsed = Grid.Instance.GetClosestGrid(cell.Position.x, cell.Position.y, false,
                                                             SpaceCellsUsedInGrid[0], SpaceCellsUsedInGrid[1]);
        foreach (Cell cells in cellsUsed) {
            cells.EnvironmentObject = this;
        }
        CellsUsedInGrid = cellsUsed;
        Vector2 position = Grid.CellsPositionMean(cellsUsed);
        // Z depth comes from the y of the cell mean plus 25, which sets the puddle's draw depth
        // relative to other objects at the same height.
        transform.position = (Vector3)position + new Vector3(0.0f, 0.0f, Grid.Instance.ZDepth(position.y + AdjustZDepth));
    }

    public IMemento CreateMemento() {
        int x = int.MinValue;
        int y = int.MinValue;
        foreach (Cell cell in CellsUsedInGrid) {
            // Keeps the largest ids; with the 1x1 footprint these are the coordinates of the one
            // cell.
            if (x < cell.Column.Id) x = cell.Column.Id;
            if (y < cell.Id) y = cell.Id;
        }

        return new EOMemento(EOType.Pee, x, y);
    }

    #endregion
}
