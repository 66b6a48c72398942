/*
 * Holds a named set of sprites in a serialized array and exposes it as a dictionary keyed by
 * sprite name. The array is the stored data, and spriteMap builds a lookup from it. That lookup is
 * cached only while the application is playing, so outside play mode every access rebuilds it.
 * Each write fetches the map, edits it and assigns it back, and the setter then rewrites the array
 * from the map to keep the two in step. GetSprite falls back to an entry named "empty" for unknown
 * keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteMapModule : ScriptableObject, IDictionary<string, Sprite>
{
    public string atlasName;
    public Sprite[] sprites;

    /// <summary>
    /// Not serialized, so it starts null after load and is rebuilt from sprites on first access.
    /// </summary>
    [NonSerialized]
    private Dictionary<string, Sprite> cachedMap;
    private Dictionary<string, Sprite> spriteMap
    {
        get
        {
            // Outside play mode the map is rebuilt on every access, so it always reflects the
            // current sprites array.
            if (cachedMap == null || !Application.isPlaying)
            {
                cachedMap = new Dictionary<string, Sprite>();

                if (sprites == null)
                {
                    return cachedMap;
                }

                for (int i = 0; i < sprites.Length; i++)
                {
                    if (sprites[i])
                    {
                        // Null slots are skipped, and Add throws if two sprites share a name.
                        cachedMap.Add(sprites[i].name, sprites[i]);
                    }
                }
            }

            return cachedMap;
        }
        set
        {
            cachedMap = value;
            // The array is rebuilt in the map's enumeration order, so earlier order and null slots
            // are not kept.
            sprites = new Sprite[cachedMap.Count];
            int index = 0;
            foreach (var pair in cachedMap)
            {
                sprites[index] = pair.Value;
                index++;
            }
        }
    }

    public void AddOrUpdate(string key, Sprite value)
    {
        // Fetching the map, editing it and assigning it back makes the setter refresh sprites, and
        // Add and Remove use the same pattern.
        var map = this.spriteMap;

        if (map.ContainsKey(key))
        {
            map[key] = value;
        }
        else
        {
            map.Add(key, value);
        }

        this.spriteMap = map;
    }

    public Sprite GetSprite(string key)
    {
        if (!ContainsKey(key))
        {
            // Unknown keys return the sprite named "empty", which must exist in the module or this
            // indexer throws.
            return spriteMap["empty"];
        }
        else
        {
            return spriteMap[key];
        }
    }

    #region IDictionary Implementation
    public void Add(string key, Sprite value)
    {
        var map = this.spriteMap;
        map.Add(key, value);
        this.spriteMap = map;
    }

    public bool ContainsKey(string key)
    {
        return spriteMap.ContainsKey(key);
    }

    public ICollection<string> Keys
    {
        get
        {
            // Built from the array rather than the map, so a null slot leaves a null key at that
            // position.
            var keys = new string[sprites.Length];
            for (int i = 0; i < sprites.Length; i++)
            {
                if (sprites[i])
                {
                    keys[i] = sprites[i].name;
                }
            }
            return keys;
        }
    }

    public bool Remove(string key)
    {
        var map = this.spriteMap;
        var result = map.Remove(key);
        this.spriteMap = map;
        return result;
    }

    public bool TryGetValue(string key, out Sprite value)
    {
        return spriteMap.TryGetValue(key, out value);
    }

    public ICollection<Sprite> Values
    {
        get
        {
            return sprites;
        }
    }

    public Sprite this[string key]
    {
        get
        {
            return spriteMap[key];
        }
        set
        {
            AddOrUpdate(key, value);
        }
    }
    #endregion

    #region IEnumerable Implementation
    public IEnumerator GetEnumerator()
    {
        return spriteMap.GetEnumerator();
    }
    #endregion
    #region ICollection Implementation
    public void Add(KeyValuePair<string, Sprite> item)
    {
        var map = this.spriteMap;
        map.Add(item.Key, item.Value);
        this.spriteMap = map;
    }

    public void Clear()
    {
        // Dropping the cache makes the next access rebuild an empty map from the empty array.
        sprites = new Sprite[0];
        cachedMap = null;
    }

    public bool Contains(KeyValuePair<string, Sprite> item)
    {
        return spriteMap.ContainsKey(item.Key) && spriteMap.ContainsValue(item.Value);
    }

    public void CopyTo(KeyValuePair<string, Sprite>[] array, int arrayIndex)
    {
        ((ICollection<KeyValuePair<string, Sprite>>)spriteMap).CopyTo(array, arrayIndex);
    }

    public int Count
    {
        get { return sprites.Length; }
    }

    public bool IsReadOnly
    {
        get { return false; }
    }

    public bool Remove(KeyValuePair<string, Sprite> item)
    {
        var map = this.spriteMap;
        var result = map.Remove(item.Key);
        this.spriteMap = map;
        return result;
    }

    IEnumerator<KeyValuePair<string, Sprite>> IEnumerable<KeyValuePair<string, Sprite>>.GetEnumerator()
    {
        return spriteMap.GetEnumerator();
    }
    #endregion
}
