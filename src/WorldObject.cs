using System;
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
