/*
 * The pending steps of incremental achievements as parallel arrays: Keys[i] has Steps[i].
 */
using System;
using System.Collections.Generic;
using FrozenFramework.Patterns;

[Serializable]
public class AchievementIncrementalHelperMemento : IMemento
{
    public readonly string[] Keys;
    public readonly int[] Steps;

    public AchievementIncrementalHelperMemento(IDictionary<string, int> data)
    {
        Keys = new string[data.Count];
        Steps = new int[data.Count];
        data.Keys.CopyTo(Keys, 0);
        data.Values.CopyTo(Steps, 0);
    }
}
