using FrozenFramework.Patterns;
using System;
using UnityEngine;

/// <summary>
/// Holds a value "Experience Points" plus useful extension.
/// </summary>
public class Level : IOriginator
{
    /// <summary>
    /// Builds an Experience instance given a new level action.
    /// </summary>
    /// <param name="newLevelAction">New Level action.</param>
    public Level(Action newLevelAction)
    {
        NewLevelAction = newLevelAction;
    }

    #region Level Table
    private static int[] XPLevel = new int[]
    {
          0,      0,  20,  40, 120,  260,  440,  660,  920, 1220, 
       1650,  2220, 2850, 3540, 4290,  5100, 5970, 6900, 7890, 9040, 
     10270, 11784,13596,15524,17572,  19751,22069,24539,27175,29995,
     33018,  36269,66269
    };
    #endregion

    public int XP { get { return _xp; } set { _xp = value; } }
    public Action NewLevelAction { get; set; }

    #region Access to Xp and Level

    /// <summary>
    /// Current Level of the player.
    /// </summary>
    public int CurrentLevel
    {
        get
        {
            var oldLevel = _currentLevel; 
            
            // Calculates current Level only when Xp changes.
            if (XP != _lastUsedXP || _currentLevel == 0)
            {
                _lastUsedXP = XP;
                _currentLevel = 1;
                
                while (NextLevelXP(_currentLevel) <= XP)
                {
                    _currentLevel++;
                }
            }
            
            if (oldLevel != _currentLevel && oldLevel > 0)
            {
                NewLevelAction();
            }
            
            return _currentLevel;
        }
    }

    /// <summary>
    /// Xp level of the current level.
    /// </summary>
    public int CurrentLevelXP
    {
        get
        {
            var level = CurrentLevel;
            
            if (level == 1)
            {
                return 0;
            }
            
            return GetXPLevel(level);
        }
    }

    /// <summary>
    /// Xp of the next level.
    /// </summary>
    public int NextLevelXP(int currentLevel)
    {
        if (currentLevel >= Constants.MaxPetLevel)
        {
            return int.MaxValue;
        }

        return GetXPLevel(currentLevel+1);
    }
    #endregion

    #region Support methods and fields
    public int _lastUsedXP;
    private int _xp;
    private int _nextUpdate;
    private int _currentLevel;

    public void SetMemento(IMemento memento)
    {
        var levelMemento = (LevelMemento)memento;
        _xp = levelMemento.XP;
    }

    public IMemento CreateMemento()
    {
        return new LevelMemento(XP);
    }

    /// <summary>
    /// Level-to-XP origin level.
    /// </summary>
    /// <param name="level">The level to check the desired xp.</param>
    /// <returns>The desired xp.</returns>
    private int GetXPLevel(int level)
    {
        if (level < XPLevel.Length)
        {
            return XPLevel[level];
        }

        // Each level above the last defined one increases 30000
        return 66269 + ((level - 32) * 30000);
    }
    #endregion
}
