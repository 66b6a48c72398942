// Stand-in for UnityEngine.Resources: loads the game's assets from the Resources folder beside the
// program (AppContext.BaseDirectory/Resources/<path>.json).
//  - A view (GameObject prefab): {"name": "...", "components": ["TypeName", ...],
//    "children": [ ...same... ]}. Component types are found by name among the loaded assemblies.
//    Each public field of a component whose type is GameObject or a component type is bound to the
//    view's object of the field's name (the object itself, or its component of the field's type).
//    A loaded view is an inactive template: Awake runs on its instantiated copies only.
//  - A ScriptableObject asset: {"type": "TypeName", "fields": {...}} with the values of its public
//    fields (numbers, strings, arrays, nested [Serializable] objects); a Sprite is
//    given by its name and gets a blank sprite of that name. OnEnable runs on load.
// A loaded asset is cached by path, so loading it again gives the same object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>The asset at path if it is of the given type, else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = LoadAsset(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>Forgets the loaded assets; the ones still referenced stay alive with their holders.</summary>
        public static void UnloadUnusedAssets()
        {
            ClearCache();
        }

        internal static void ClearCache()
        {
            lock (cache)
                cache.Clear();
        }

        static Object LoadAsset(string path)
        {
            lock (cache)
            {
                Object asset;
                if (cache.TryGetValue(path, out asset) && asset != null)
                    return asset;

                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (!File.Exists(file))
                    return null;

                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                {
                    JsonElement root = doc.RootElement;
                    string assetName = Path.GetFileName(path);
                    JsonElement typeName;
                    if (root.TryGetProperty("type", out typeName))
                        asset = LoadScriptableObject(typeName.GetString(), root, assetName);
                    else
                        asset = LoadView(root, assetName);
                }
                if (asset != null)
                    cache[path] = asset;
                return asset;
            }
        }

        #region Views

        static GameObject LoadView(JsonElement root, string assetName)
        {
            List<GameObject> objects = new List<GameObject>();
            GameObject view = BuildNode(root, null, assetName, objects);

            foreach (GameObject go in objects)
            {
                foreach (Component c in go.m_Components)
                {
                    if (!(c is Transform))
                        BindFields(c, objects);
                }
            }
            return view;
        }

        static GameObject BuildNode(JsonElement node, GameObject parent, string defaultName, List<GameObject> objects)
        {
            JsonElement value;
            string name = node.TryGetProperty("name", out value) ? value.GetString() : defaultName;
            GameObject go = new GameObject(name);
            go.m_IsAsset = true;
            if (parent != null)
                go.transform.SetParentNoAwake(parent.transform);
            objects.Add(go);

            if (node.TryGetProperty("components", out value))
            {
                foreach (JsonElement component in value.EnumerateArray())
                {
                    Type type = FindType(component.GetString());
                    if (type == null || !typeof(Component).IsAssignableFrom(type))
                        Debug.LogErrorFormat("View '{0}': unknown component type '{1}'", name, component.GetString());
                    else
                        go.AddComponentNoAwake(type);
                }
            }
            if (node.TryGetProperty("children", out value))
            {
                foreach (JsonElement child in value.EnumerateArray())
                    BuildNode(child, go, null, objects);
            }
            return go;
        }

        /// <summary>Binds each public GameObject/component field to the view's object of the field's name.</summary>
        static void BindFields(Component component, List<GameObject> objects)
        {
            foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                bool isObject = f.FieldType == typeof(GameObject);
                if (!isObject && !typeof(Component).IsAssignableFrom(f.FieldType))
                    continue;
                GameObject target = objects.FirstOrDefault(o => o.name == f.Name);
                if (target == null)
                    continue;
                f.SetValue(component, isObject ? (object)target : target.GetComponent(f.FieldType));
            }
        }

        #endregion

        #region ScriptableObject assets

        static ScriptableObject LoadScriptableObject(string typeName, JsonElement root, string assetName)
        {
            Type type = FindType(typeName);
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type))
            {
                Debug.LogErrorFormat("Asset '{0}': unknown ScriptableObject type '{1}'", assetName, typeName);
                return null;
            }
            ScriptableObject asset = (ScriptableObject)Activator.CreateInstance(type, true);
            asset.name = assetName;
            JsonElement fields;
            if (root.TryGetProperty("fields", out fields))
                SetFields(asset, fields);
            asset.CallOnEnable();
            return asset;
        }

        static void SetFields(object target, JsonElement fields)
        {
            List<FieldInfo> serialized = ObjectCopier.SerializedFields(target.GetType()).ToList();
            foreach (JsonProperty property in fields.EnumerateObject())
            {
                FieldInfo f = serialized.FirstOrDefault(x => x.Name == property.Name);
                if (f == null)
                {
                    Debug.LogWarningFormat("{0} has no serialized field '{1}'", target.GetType().Name, property.Name);
                    continue;
                }
                f.SetValue(target, FromJson(property.Value, f.FieldType));
            }
        }

        static object FromJson(JsonElement value, Type type)
        {
            if (value.ValueKind == JsonValueKind.Null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(Sprite))
                return new Sprite { name = value.GetString() };
            if (type == typeof(string))
                return value.GetString();
            if (type.IsPrimitive)
                return JsonSerializer.Deserialize(value.GetRawText(), type);
            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                List<object> items = value.EnumerateArray().Select(e => FromJson(e, elementType)).ToList();
                Array array = Array.CreateInstance(elementType, items.Count);
                for (int i = 0; i < items.Count; i++)
                    array.SetValue(items[i], i);
                return array;
            }
            if (value.ValueKind == JsonValueKind.Object && !typeof(Object).IsAssignableFrom(type))
            {
                object nested = Activator.CreateInstance(type, true);
                SetFields(nested, value);
                return nested;
            }
            Debug.LogWarningFormat("Cannot read a {0} from an asset file", type.Name);
            return null;
        }

        #endregion

        /// <summary>A type by full name, else by simple name, among the loaded assemblies.</summary>
        static Type FindType(string name)
        {
            lock (types)
            {
                Type type;
                if (types.TryGetValue(name, out type))
                    return type;
                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                type = assemblies.Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null);
                if (type == null)
                    type = assemblies.SelectMany(LoadableTypes).FirstOrDefault(t => t.Name == name && typeof(Object).IsAssignableFrom(t));
                if (type != null)
                    types[name] = type;
                return type;
            }
        }

        static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
