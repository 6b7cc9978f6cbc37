/*
 * Init sets up a pooled object for a new WorldObject: it adds a SpriteRenderer on first use, swaps
 * the sprite, and destroys any earlier prefab instance before instantiating the new prefab as a
 * child.
 */
using UnityEngine;

// Nothing says yet what appear changes.
public class WorldObjectController : MonoBehaviour
{
    private GameObject _prefabInstance;

    public void Init(WorldObject worldObject, bool appear)
    {
        var sprite = GetComponent<SpriteRenderer>();
        if (sprite == null) sprite = gameObject.AddComponent<SpriteRenderer>();
        sprite.sprite = worldObject.Sprite;

        if (_prefabInstance != null) Destroy(_prefabInstance);
        _prefabInstance = worldObject.Prefab != null ? Instantiate(worldObject.Prefab, transform) : null;
    }
}
