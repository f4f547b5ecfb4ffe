/*
 * A pet's attribute values, taken when the memento is made and given back as attribute/value
 * pairs.
 */
using System;
using System.Collections.Generic;
using FrozenFramework.Patterns;

[Serializable]
public class AttributeManagerMemento : IMemento
{
    private readonly Dictionary<AttributeType, float> _values = new Dictionary<AttributeType, float>();

    public AttributeManagerMemento(IDictionary<AttributeType, IAttribute> attributes)
    {
        foreach (KeyValuePair<AttributeType, IAttribute> pair in attributes)
        {
            _values[pair.Key] = pair.Value.Value;
        }
    }

    public IEnumerator<KeyValuePair<AttributeType, float>> GetEnumerator()
    {
        return _values.GetEnumerator();
    }
}
