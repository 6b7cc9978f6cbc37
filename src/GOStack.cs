/*
 * Pools components of type T, each on its own inactive game object under a shared parent, handing
 * them out in creation order and growing by one when all are out. Get never activates an item.
 * Reset deactivates every item and rewinds, so later Gets return the same objects again.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class GOStack<T> where T : Component
{
    private readonly List<T> _items = new List<T>();
    private int _handedOut;
    private Transform _parent;

    // No caller gives a container yet.
    public void Init(Transform parent, DiContainer container, int count)
    {
        _parent = parent;
        while (_items.Count < count) Create();
    }

    public T Get()
    {
        if (_handedOut == _items.Count) Create();
        return _items[_handedOut++];
    }

    public void Reset()
    {
        _items.ForEach(item => item.gameObject.SetActive(false));
        _handedOut = 0;
    }

    private void Create()
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        go.transform.SetParent(_parent);
        _items.Add(go.AddComponent<T>());
    }
}
