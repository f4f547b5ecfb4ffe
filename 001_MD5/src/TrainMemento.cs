/*
 * A pet's skill in each trick.
 */
using System;
using System.Collections.Generic;
using FrozenFramework.Patterns;

[Serializable]
public class TrainMemento : IMemento
{
    public readonly IDictionary<TrainType, float> Values;

    public TrainMemento(Dictionary<TrainType, float> values)
    {
        Values = values;
    }
}
