// Stand-in for UnityEngine.Transform: the parent/children tree and local position and scale of a
// GameObject (no world space: the project only reads and writes local values).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        Vector3 m_LocalPosition = Vector3.zero;
        Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_Parent; }
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        /// <summary>
        /// Moves this object under another (null: to the root). Local position and scale are kept.
        /// Objects that become active by the move get their Awake.
        /// </summary>
        public void SetParent(Transform parent)
        {
            if (ReferenceEquals(m_Parent, parent))
                return;
            if (!ReferenceEquals(m_Parent, null))
                m_Parent.m_Children.Remove(this);
            m_Parent = parent;
            if (!ReferenceEquals(parent, null))
                parent.m_Children.Add(this);
            gameObject.AwakeTree();
        }

        /// <summary>Links the tree while a view or copy is being built, before any Awake may run.</summary>
        internal void SetParentNoAwake(Transform parent)
        {
            m_Parent = parent;
            parent.m_Children.Add(this);
        }
    }
}
