/*
 * Every mission's memento by mission id, given back as id/memento pairs.
 */
using System;
using System.Collections.Generic;
using FrozenFramework.Patterns;

[Serializable]
public class MissionManagerMemento<T> : IMemento
{
    private readonly Dictionary<T, IMemento> _mementos;

    public MissionManagerMemento(Dictionary<T, IMemento> mementos)
    {
        _mementos = mementos;
    }

    public IEnumerator<KeyValuePair<T, IMemento>> GetEnumerator()
    {
        return _mementos.GetEnumerator();
    }
}
