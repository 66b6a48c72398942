// Stand-in for UnityEngine.GameObject: a named node of the scene holding a Transform and
// components, with its own active flag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        readonly Transform m_Transform;
        internal bool m_ActiveSelf = true;

        /// <summary>
        /// True for a prefab loaded by Resources: an asset template, never part of the running
        /// scene (no Awake, Start or Update) until it is instantiated.
        /// </summary>
        internal bool m_IsAsset;

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        /// <summary>Active itself and every parent active, and part of the scene (not an asset).</summary>
        public bool activeInHierarchy
        {
            get
            {
                if (m_IsAsset || m_Destroyed || !m_ActiveSelf)
                    return false;
                Transform parent = m_Transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        /// <summary>Sets the object's own active flag; objects that become active get their Awake.</summary>
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            m_ActiveSelf = value;
            if (value)
                AwakeTree();
        }

        #region Components

        /// <summary>Adds a component; a behaviour added to an active object gets its Awake at once.</summary>
        public T AddComponent<T>() where T : Component
        {
            T c = (T)AddComponentNoAwake(typeof(T));
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && activeInHierarchy)
                mb.RunAwake();
            return c;
        }

        /// <summary>Adds a component without running Awake (used while a view or copy is built).</summary>
        internal Component AddComponentNoAwake(Type componentType)
        {
            if (componentType == typeof(Transform))
                return m_Transform;
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !m_IsAsset)
                PlayerLoop.Register(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T && !c.m_Destroyed)
                    return (T)(object)c;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    return c;
            }
            return null;
        }

        /// <summary>Components of type T on this object and all its children, children after their parent.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> result = new List<T>();
            CollectComponents(this, includeInactive, result);
            return result.ToArray();
        }

        static void CollectComponents<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (Component c in go.m_Components)
            {
                if (c is T && !c.m_Destroyed)
                    result.Add((T)(object)c);
            }
            for (int i = 0; i < go.m_Transform.childCount; i++)
                CollectComponents(go.m_Transform.GetChild(i).gameObject, includeInactive, result);
        }

        #endregion

        #region Engine internals

        /// <summary>Runs Awake on every behaviour of this tree that is now active and has not had it.</summary>
        internal void AwakeTree()
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed && !mb.m_Awoken)
                    mb.RunAwake();
                if (!activeInHierarchy)
                    return;
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
                child.gameObject.AwakeTree();
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed)
                return;
            foreach (Transform child in m_Transform.m_Children.ToArray())
                child.gameObject.DestroyNow();
            foreach (Component c in m_Components.ToArray())
            {
                if (c != m_Transform)
                    c.DestroyNow();
            }
            m_Transform.SetParent(null);
            m_Transform.m_Destroyed = true;
            m_Destroyed = true;
        }

        #endregion
    }
}
