/*
 * A mission's progress and whether the player hid it.
 */
using System;
using FrozenFramework.Patterns;

[Serializable]
public class GenericMissionMemento : IMemento
{
    public readonly float CurrentValue;
    public readonly bool IsHidden;

    public GenericMissionMemento(float currentValue, bool isHidden)
    {
        CurrentValue = currentValue;
        IsHidden = isHidden;
    }
}
