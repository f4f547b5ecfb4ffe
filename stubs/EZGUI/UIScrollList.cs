// Stands in for EZ GUI's UIScrollList: an ordered list of items. Items added from outside the list are
// placed under its "mover" child; removed items are destroyed or, if kept, hidden.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps items only in a list: unlike EZ GUI's UIScrollList, which lays its items out along the
/// list and clips them to its viewable area, this stub never positions, sizes or clips an item.
/// </summary>
public class UIScrollList : MonoBehaviour
{
    private readonly List<IUIListObject> _items = new List<IUIListObject>();
    private Transform _mover;
    private float _scrollPosition;

    public int Count
    {
        get { return _items.Count; }
    }

    public float ScrollPosition
    {
        get { return _scrollPosition; }
        set { _scrollPosition = Math.Max(0f, Math.Min(1f, value)); }
    }

    public void AddItem(GameObject item)
    {
        var listObject = item.GetComponent<UIListItemContainer>();
        AddItem(listObject != null ? listObject : item.AddComponent<UIListItemContainer>());
    }

    public void AddItem(IUIListObject item)
    {
        if (!IsUnderList(item.transform))
        {
            if (_mover == null)
            {
                _mover = new GameObject("mover").transform;
                _mover.parent = transform;
            }
            item.transform.parent = _mover;
        }
        item.gameObject.SetActive(true);
        _items.Add(item);
    }

    public IUIListObject GetItem(int index)
    {
        return index >= 0 && index < _items.Count ? _items[index] : null;
    }

    public void RemoveItem(int index, bool destroy)
    {
        var item = _items[index];
        _items.RemoveAt(index);
        if (destroy)
        {
            Destroy(item.gameObject);
        }
        else
        {
            item.gameObject.SetActive(false);
        }
    }

    public void RemoveItem(IUIListObject item, bool destroy)
    {
        int index = _items.IndexOf(item);
        if (index >= 0)
        {
            RemoveItem(index, destroy);
        }
    }

    public void ClearList(bool destroy)
    {
        while (_items.Count > 0)
        {
            RemoveItem(_items.Count - 1, destroy);
        }
    }

    private bool IsUnderList(Transform t)
    {
        for (var p = t.parent; p != null; p = p.parent)
        {
            if (p == transform)
            {
                return true;
            }
        }
        return false;
    }
}
