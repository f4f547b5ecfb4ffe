/*
 * When the game was saved, so loading can drain what the pets used up meanwhile.
 */
using System;
using FrozenFramework.Patterns;

[Serializable]
public class TimeManagerMemento : IMemento
{
    public readonly DateTime SaveTime;

    public TimeManagerMemento(DateTime saveTime)
    {
        SaveTime = saveTime;
    }
}
