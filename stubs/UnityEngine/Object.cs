// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object (destroy, clone, find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string m_Name;
        internal bool m_Destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_Name;
        }

        internal virtual void SetName(string value)
        {
            m_Name = value;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.m_Destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null)
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // Takes effect at the end of the current frame.
        public static void Destroy(Object obj)
        {
            PlayerLoop.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            PlayerLoop.DestroyNow(obj);
        }

        // There are no scene loads, so every object is kept anyway.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go != null)
            {
                go.m_DontDestroyOnLoad = true;
            }
        }

        static Object Clone(Object original, Transform parent, Vector3? position = null, Quaternion rotation = default(Quaternion))
        {
            GameObject source = original as GameObject;
            if (source == null && original is Component)
            {
                source = ((Component)original).gameObject;
            }
            if (source == null)
            {
                // Any other object becomes a shallow copy of every field, including private and
                // non-serialized ones, and shares its lists and arrays with the original. Unity
                // copies only serialized fields and gives the copy its own lists and arrays.
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            // The copy is built inactive, so Awake runs once its fields are filled in.
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = PlayerLoop.Clone(source, map);
            clone.name = source.name + "(Clone)";
            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            PlayerLoop.CopyFields(map);
            if (position != null)
            {
                clone.transform.position = position.Value;
                clone.transform.rotation = rotation;
            }
            clone.SetActive(source.activeSelf);
            return map[original];
        }

        // A copy of the object with its children, components and their public and [SerializeField] fields.
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, null, position, rotation);
        }

        public static Object FindObjectOfType(Type type)
        {
            List<Object> found = PlayerLoop.FindObjects(type, true);
            return found.Count > 0 ? found[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return PlayerLoop.FindObjects(type, false).ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return PlayerLoop.FindObjects(typeof(T), false).ConvertAll(o => (T)o).ToArray();
        }
    }
}
