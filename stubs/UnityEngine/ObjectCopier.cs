// Part of the Unity engine stand-in: what Object.Instantiate does, i.e. copying an object tree and
// its components' serialized fields, with references inside the tree re-pointed to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class ObjectCopier
    {
        /// <summary>
        /// Copies a GameObject and its children. The copy is a root object of the scene (not an
        /// asset); once every field is bound, the behaviours of its active part get Awake.
        /// </summary>
        internal static GameObject CopyTree(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyNode(original, null, map, pairs);
            foreach (KeyValuePair<Component, Component> pair in pairs)
                CopySerializedFields(pair.Key, pair.Value, map);
            root.name = original.name + "(Clone)";
            root.AwakeTree();
            return root;
        }

        static GameObject CopyNode(GameObject source, GameObject parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_ActiveSelf = source.activeSelf;
            // Rotation is not copied here, unlike Unity's Instantiate, which keeps the original's
            // rotation.
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null)
                copy.transform.SetParentNoAwake(parent.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;

            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                    continue;
                Component cc = copy.AddComponentNoAwake(c.GetType());
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }

            for (int i = 0; i < source.transform.childCount; i++)
                CopyNode(source.transform.GetChild(i).gameObject, copy, map, pairs);
            return copy;
        }

        /// <summary>The fields the engine serializes: public, not readonly, not [NonSerialized], of a serializable type.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                // Only public fields are taken here, while Unity also serializes non-public fields
                // marked with SerializeField.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || !IsSerializableType(f.FieldType))
                        continue;
                    yield return f;
                }
            }
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializableType(t.GetGenericArguments()[0]);
            // Any struct counts as serializable here, while Unity needs custom structs to be
            // marked Serializable.
            if (t.IsValueType)
                return true;
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IDictionary).IsAssignableFrom(t);
        }

        internal static void CopySerializedFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
                f.SetValue(target, CloneValue(f.GetValue(source), map));
        }

        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
                return null;
            if (value is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            Type t = value.GetType();
            if (t.IsValueType || t == typeof(string))
                return value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                    copy.Add(CloneValue(item, map));
                return copy;
            }
            // The copy takes the runtime type of the value, while Unity serializes a plain field
            // by its declared type.
            object nested = Activator.CreateInstance(t, true);
            CopySerializedFields(value, nested, map);
            return nested;
        }
    }
}
