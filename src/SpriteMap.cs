/*
 * Maps lookup names to sprites held in separately loaded sprite modules, through one asset that
 * Init loads from Resources. On enable the asset indexes its moduleSprites entries by name.
 * GetSprite uses that index to find the entry's module and sprite name. It loads and clones the
 * module on first use and keeps it in a static cache until it is unloaded. A name, module or
 * sprite that cannot be found yields nullSprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteMap : ScriptableObject
{
    public const string path = "UI/Prefabs/Assets/SpriteMap";
    public const string modulePath = "UI/Prefabs/Assets/SpriteMapModule";
    /// <summary>
    /// Filled with a module name and matched as a path suffix, so module "Icons" selects the
    /// modulePaths entry that ends in SpriteMapModule_Icons.
    /// </summary>
    public const string moduleFormat = "UI/Prefabs/Assets/SpriteMapModule_{0}";
    public Sprite nullSprite;

    public string[] modulePaths;
    public ModuleSprite[] moduleSprites;
    /// <summary>
    /// Static, so it is shared by all instances and rebuilt by each OnEnable, as is loadedModules.
    /// </summary>
    private static Dictionary<string, int> mapIndex;

    private static Dictionary<string, SpriteMapModule> loadedModules;

    public static SpriteMap Instance;

    [System.Serializable]
    public class ModuleSprite
    {
        public string name;
        public string module;
    }

    public static void Init()
    {
        if (Instance != null)
        {
            return;
        }
        
        Instance = Resources.Load(path, typeof(SpriteMap)) as SpriteMap;
    }

    public static Sprite GetSprite(string key)
    {
        if (Instance == null)
        {
            Debug.LogWarningFormat("Failed to GetSprite because SpriteMap has not been initialized.");
            return null;
        }
        else
        {
            return Instance.GetSprite_Internal(key);
        }
    }

    private void OnEnable()
    {
        loadedModules = new Dictionary<string, SpriteMapModule>();

        mapIndex = new Dictionary<string, int>();
		if (moduleSprites != null) {
			for (int i = 0; i < moduleSprites.Length; i++)
			{
				// With duplicate names the first entry keeps its index and later ones are skipped.
				if (mapIndex.ContainsKey(moduleSprites[i].name))
				{
					continue;
				}
				mapIndex.Add(moduleSprites[i].name, i);
			}
		}
    }

    private Sprite LoadSprite(string module, string name)
    {
        if (loadedModules.ContainsKey(module))
        {
            var sprite = loadedModules[module].GetSprite(name);
            if (sprite == null)
            {
                return nullSprite;
            }
            {
                return sprite;
            }
        }
        else
        {
            for (int i = 0; i < modulePaths.Length; i++)
            {
                // The first matching path is loaded, cloned and cached, and the recursive call
                // then returns through the cached branch.
                if (modulePaths[i].EndsWith(string.Format(moduleFormat, module)))
                {
                    SpriteMapModule instance = GameObject.Instantiate(Resources.Load<SpriteMapModule>(modulePaths[i]));
                    loadedModules.Add(module, instance);
                    return LoadSprite(module, name);
                }
            }

            return nullSprite;
        }
    }

    public Sprite GetSprite_Internal(string name)
    {
        // The stored entry's own name is passed on, so the name looked up and the sprite name
        // inside the module can differ.
        if (mapIndex.ContainsKey(name))
        {
            var entry = moduleSprites[mapIndex[name]];
            return LoadSprite(entry.module, entry.name);
        }
        else
        {
            return nullSprite;
        }
    }

    public static void UnloadSpriteModule(string moduleName, bool cleanupResources)
    {
        if (loadedModules.ContainsKey(moduleName))
        {
            var m = loadedModules[moduleName];
            loadedModules.Remove(moduleName);
            GameObject.Destroy(m);
        }

        if (cleanupResources)
        {
            Resources.UnloadUnusedAssets();
        }
    }

    public static void UnloadAllSprites(bool cleanupResources)
    {
        // Keys are copied first because UnloadSpriteModule removes entries from loadedModules
        // while this loop runs.
        var keys = new string[loadedModules.Count];
        loadedModules.Keys.CopyTo(keys, 0);
        for (int i = 0; i < keys.Length; i++)
        {
            UnloadSpriteModule(keys[i], false);
        }

        if (cleanupResources)
        {
            Resources.UnloadUnusedAssets();
        }
    }
}
