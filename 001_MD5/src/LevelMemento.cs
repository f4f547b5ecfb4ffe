/*
 * A pet's experience points; the level follows from them.
 */
using System;
using FrozenFramework.Patterns;

[Serializable]
public class LevelMemento : IMemento
{
    public readonly int XP;

    public LevelMemento(int xp)
    {
        XP = xp;
    }
}
