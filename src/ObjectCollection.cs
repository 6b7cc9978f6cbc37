using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ObjectCollection
{
    public GameObject[] Stations;
    public List<WorldObject> Objects;
    public List<WorldObject> PrefabObjects;
}
