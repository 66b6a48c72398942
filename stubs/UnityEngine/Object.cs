// Stand-in for UnityEngine.Object: the base of every engine object (name, Instantiate, Destroy and
// the engine's "a destroyed object equals null" rule).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name;

        /// <summary>True once the object was destroyed; such an object compares equal to null.</summary>
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        #region Null semantics

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        #endregion

        #region Instantiate

        /// <summary>
        /// Copies an object: the project copies views (GameObjects) and ScriptableObject assets. A
        /// GameObject is copied with its whole tree; references inside the tree point to the copies
        /// afterwards. A copied ScriptableObject gets OnEnable.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");

            GameObject go = original as GameObject;
            if (go != null)
                return ObjectCopier.CopyTree(go);

            ScriptableObject so = (ScriptableObject)original;
            ScriptableObject copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
            ObjectCopier.CopySerializedFields(so, copy, new Dictionary<Object, Object>());
            copy.name = so.name + "(Clone)";
            copy.CallOnEnable();
            return copy;
        }

        #endregion

        #region Destroy

        /// <summary>
        /// Destroys the object. During a frame step the destruction happens at the end of that step,
        /// as in the engine; outside a frame step it happens at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            if (PlayerLoop.InStep)
                PlayerLoop.DeferDestroy(obj);
            else
                obj.DestroyNow();
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null)
                return;
            obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            m_Destroyed = true;
        }

        #endregion

        /// <summary>Finds a method by name on the type or its bases (any visibility, no parameters).</summary>
        internal static MethodInfo FindMessage(Type type, string methodName)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                    return m;
            }
            return null;
        }

        /// <summary>Calls an engine message (Awake, Start, ...); an exception is logged, as the engine does.</summary>
        internal void SendMessageIfPresent(string methodName)
        {
            MethodInfo m = FindMessage(GetType(), methodName);
            if (m == null)
                return;
            try
            {
                m.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
