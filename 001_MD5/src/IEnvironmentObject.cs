/*
 * Contract for objects a Pet can Interact with or Pass, with an attribute change list for each
 * case. It also covers occupancy and permission flags, grid cells, position and depth adjustments,
 * and Delete, and it extends IOriginator.
 */
#region

using System.Collections.Generic;
using FrozenFramework.Patterns;
using UnityEngine;

#endregion

public interface IEnvironmentObject : IOriginator
{
    ActionType ActionType { get; }
    float Attention { get; }
    bool IsBlock { get; }
    bool IsOccupied { get; }
    bool CanUse { get; }
    bool CanMove { get; }
    bool CanDelete { get; }
    IList<AttributeChange> UseAttributeChanges { get; }
    IList<AttributeChange> PassAttributeChanges { get; }

    void ResetInteraction();
    bool Interact(Pet pet);
    void Pass(Pet pet);

    Transform MyTransform { get; }
    int[] SpaceCellsUsedInGrid { get; }
    IList<Cell> CellsUsedInGrid { get; set; }
    Vector3 AdjustPosition { get; }
    float AdjustZDepth { get; }

    void Delete();
}
