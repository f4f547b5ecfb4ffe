/*
 * A simple keyed notifier. Attach appends a callback to the list for a key, Detach removes one
 * matching entry, and Notify calls the key's callbacks in attach order, passing the key to each.
 */
using System;
using System.Collections.Generic;

public abstract class PublisherKeys
{
    public const string MaxLevel = "MaxLevel";
}

public class Publishers
{
    public Publishers()
    {
        _publishers = new Dictionary<string, IList<Action<string>>>();
    }

    private IDictionary<string, IList<Action<string>>> _publishers { get; set; }

    public void Attach(string key, Action<string> action)
    {
        if (!_publishers.ContainsKey(key))
        {
            _publishers.Add(key, new List<Action<string>>());
        }

        // Duplicates are allowed, so a callback attached twice fires twice and needs two Detach
        // calls.
        _publishers[key].Add(action);
    }

    public void Detach(string key, Action<string> action)
    {
        // Unknown keys are ignored here and in Notify.
        if (!_publishers.ContainsKey(key)) { return; }

        if (_publishers[key].Contains(action)) { _publishers[key].Remove(action); }
    }

    public void Notify(string key)
    {
        if (!_publishers.ContainsKey(key)) { return; }

        foreach (Action<string> action in _publishers[key])
        {
            action(key);
        }
    }
}
