// Stand-in for the Unity engine (UnityEngine): GameObject, its components and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroyOnLoad;
        readonly Transform m_Transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            PlayerLoop.Register(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// This stub accepts any string as a tag and any int as a layer; Unity rejects a tag not
        /// defined in its tag list and a layer outside 0 to 31.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy)
            {
                PlayerLoop.ActiveChanged(this, !was);
            }
        }

        // Awake runs at once when the object is active in the hierarchy, else when it first becomes so.
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type type in new[] { required.m_Type0, required.m_Type1, required.m_Type2 })
                {
                    if (type != null && GetComponent(type) == null)
                    {
                        AddComponent(type);
                    }
                }
            }
            Component component = AddComponentQuiet(componentType);
            if (component is MonoBehaviour && activeInHierarchy)
            {
                ((MonoBehaviour)component).Activate();
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponentQuiet(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.m_GameObject = this;
            m_Components.Add(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        internal Component[] GetComponents(Type type)
        {
            return m_Components.FindAll(c => type.IsInstanceOfType(c)).ToArray();
        }

        public T[] GetComponents<T>()
        {
            return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);
        }

        // Depth first, this object included; inactive objects only when includeInactive is set.
        internal Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(type, includeInactive || activeInHierarchy, includeInactive, found, true);
            return found.Count > 0 ? found[0] : null;
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        internal Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(type, includeInactive || activeInHierarchy, includeInactive, found, false);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        void CollectInChildren(Type type, bool visit, bool includeInactive, List<Component> found, bool firstOnly)
        {
            if (!visit)
            {
                return;
            }
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c))
                {
                    found.Add(c);
                    if (firstOnly)
                    {
                        return;
                    }
                }
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                GameObject go = child.m_GameObject;
                go.CollectInChildren(type, includeInactive || go.m_ActiveSelf, includeInactive, found, firstOnly);
                if (firstOnly && found.Count > 0)
                {
                    return;
                }
            }
        }

        // This object and then its parents, active ones only.
        internal Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                Component c = t.m_GameObject.GetComponent(type);
                if (c != null && t.m_GameObject.activeInHierarchy)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        // Calls the named method on every MonoBehaviour of this object, with the value when it takes one.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = PlayerLoop.SendMessage(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName)
        {
            BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object value)
        {
            BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            BroadcastMessage(methodName, null, options);
        }

        // The same message to this object and its active children, all the way down.
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Broadcast(methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        bool Broadcast(string methodName, object value)
        {
            bool received = PlayerLoop.SendMessage(this, methodName, value);
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf && child.m_GameObject.Broadcast(methodName, value))
                {
                    received = true;
                }
            }
            return received;
        }

        // The first active object with the tag.
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // In this stub a tag that is not defined just matches nothing and gives null, unlike
            // Unity, which throws for an undefined tag.
            foreach (GameObject go in PlayerLoop.Objects)
            {
                if (go.activeInHierarchy && go.tag == tag)
                {
                    return go;
                }
            }
            return null;
        }

        // An active object by name, or by a path of names such as "a/b"; a leading "/" means a root.
        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            string[] parts = path.Split('/');
            foreach (GameObject go in PlayerLoop.Objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                Transform t = go.m_Transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i])
                {
                    t = t.m_Parent;
                    i--;
                }
                if (i < 0 && (!name.StartsWith("/") || t == null))
                {
                    return go;
                }
            }
            return null;
        }
    }
}
