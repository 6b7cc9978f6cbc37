/*
 * Serializable scenery data: a sprite, an optional prefab and an offset, plus ObjectCollection,
 * which groups station prefabs with plain and prefab-bearing objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WorldObject
{
    public Sprite Sprite;
    public GameObject Prefab;
    public Vector3 Offset;

    public Vector3 GetOffset()
    {
        return Offset;
    }
}

[Serializable]
public class ObjectCollection
{
    public GameObject[] Stations;
    public List<WorldObject> Objects;
    public List<WorldObject> PrefabObjects;
}
