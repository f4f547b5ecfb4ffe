/*
 * The grid's extent: its leftmost and rightmost column indexes.
 */
using System;
using FrozenFramework.Patterns;

[Serializable]
public class GridMemento : IMemento
{
    public readonly int LeftIndex;
    public readonly int RightIndex;

    public GridMemento(int leftIndex, int rightIndex)
    {
        LeftIndex = leftIndex;
        RightIndex = rightIndex;
    }
}
