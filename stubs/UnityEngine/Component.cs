// Stand-in for UnityEngine.Component: something attached to a GameObject.

namespace UnityEngine
{
    /// <summary>
    /// Delegates name and GetComponent to its GameObject; destroying removes the component from
    /// that object's list.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        /// <summary>A component's name is its GameObject's name.</summary>
        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : base.name; }
            set
            {
                if (m_GameObject != null)
                    m_GameObject.name = value;
                else
                    base.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed)
                return;
            m_Destroyed = true;
            if (m_GameObject != null)
                m_GameObject.m_Components.Remove(this);
        }
    }
}
