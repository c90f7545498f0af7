// Stand-in for the Unity engine (UnityEngine): PlayerLoop, the frame loop the Unity player runs, and the scenes it loads; not
// part of Unity's API, it is called by the console player and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<string> s_SceneQueue = new List<string>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static int s_Frame;
        // Two phases a frame: the coroutines after Update, then the end of the frame.
        static int s_Phase = 1;

        // Live root objects in creation order.
        public static IList<GameObject> Roots
        {
            get { return s_Objects.FindAll(go => go.transform.m_Parent == null); }
        }

        internal static List<GameObject> Objects
        {
            get { return s_Objects; }
        }

        // One frame: Start, Update, coroutines, LateUpdate, end-of-frame coroutines, the Destroys, then the scene loads.
        public static void RunFrame()
        {
            // Unlike Unity's player loop, this frame never calls FixedUpdate or OnGUI and renders
            // nothing.
            s_Frame++;
            s_Phase = s_Frame * 2;
            Time.Advance();
            foreach (MonoBehaviour b in LiveBehaviours())
            {
                if (!b.m_Started && b.isActiveAndEnabled && !b.m_Destroyed)
                {
                    b.m_Started = true;
                    IEnumerator routine = Call(b, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        b.StartCoroutine(routine);
                    }
                }
            }
            foreach (MonoBehaviour b in LiveBehaviours())
            {
                if (b.m_Started && b.isActiveAndEnabled && !b.m_Destroyed)
                {
                    Call(b, "Update");
                }
            }
            RunCoroutines(false);
            foreach (MonoBehaviour b in LiveBehaviours())
            {
                if (b.m_Started && b.isActiveAndEnabled && !b.m_Destroyed)
                {
                    Call(b, "LateUpdate");
                }
            }
            s_Phase = s_Frame * 2 + 1;
            RunCoroutines(true);
            while (s_DestroyQueue.Count > 0)
            {
                Object[] queue = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object obj in queue)
                {
                    DestroyNow(obj);
                }
            }
            while (s_SceneQueue.Count > 0)
            {
                string scene = s_SceneQueue[0];
                s_SceneQueue.RemoveAt(0);
                LoadScene(scene);
            }
            Time.frameCount++;
        }

        // Destroys every object and clears the loop, PlayerPrefs, Time and the tap.
        public static void Reset()
        {
            foreach (GameObject go in Roots)
            {
                DestroyNow(go);
            }
            s_Objects.Clear();
            s_Coroutines.Clear();
            s_DestroyQueue.Clear();
            s_SceneQueue.Clear();
            s_Frame = 0;
            s_Phase = 1;
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Input.s_TapFrame = -1;
        }

        // Destroys the objects not kept by DontDestroyOnLoad, then makes the scene's objects: the assets that
        // Assets/Resources/Scenes.txt lists for it ("SceneName AssetId" a line), in order.
        public static void LoadScene(string name)
        {
            foreach (GameObject go in Roots)
            {
                if (!go.m_DontDestroyOnLoad)
                {
                    DestroyNow(go);
                }
            }
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", "Scenes.txt")))
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2 && parts[0] == name)
                {
                    Object.Instantiate((GameObject)Prefabs.Load(parts[1], typeof(GameObject))).name = parts[1];
                }
            }
        }

        internal static void QueueScene(string name)
        {
            s_SceneQueue.Add(name);
        }

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects)
            {
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour)
                    {
                        list.Add((MonoBehaviour)c);
                    }
                }
            }
            return list;
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        static object Invoke(MethodInfo method, object target, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // Calls a lifecycle method (any access level) when the behaviour has one; exceptions are logged.
        internal static object Call(MonoBehaviour b, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(b.GetType(), name);
            MethodInfo method;
            if (!s_Methods.TryGetValue(key, out method))
            {
                method = FindMethod(b.GetType(), name, 0);
                s_Methods[key] = method;
            }
            return method == null ? null : Invoke(method, b, null);
        }

        internal static bool SendMessage(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour))
                {
                    continue;
                }
                MethodInfo zero = FindMethod(c.GetType(), name, 0);
                MethodInfo one = FindMethod(c.GetType(), name, 1);
                MethodInfo method = zero;
                object[] args = null;
                if (one != null && (value == null ? zero == null : one.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                {
                    Type type = one.GetParameters()[0].ParameterType;
                    method = one;
                    args = new object[] { value ?? (type.IsValueType ? Activator.CreateInstance(type) : null) };
                }
                if (method == null)
                {
                    continue;
                }
                received = true;
                Invoke(method, c, args);
            }
            return received;
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null)
                {
                    continue;
                }
                if (active)
                {
                    b.Activate();
                }
                else
                {
                    b.Disable();
                    StopCoroutines(b, c => true);
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                {
                    ActiveChanged(child.m_GameObject, active);
                }
            }
        }

        internal static void StartCoroutine(Coroutine coroutine)
        {
            s_Coroutines.Add(coroutine);
            Step(coroutine);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_Coroutines)
            {
                if (c.m_Owner == owner && match(c))
                {
                    c.m_Done = true;
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (!c.m_Done && c.m_LastPhase < s_Phase && Ready(c, endOfFrame))
                {
                    Step(c);
                }
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object wait = c.m_Wait;
            if (wait is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame)
            {
                return false;
            }
            if (wait is WaitForSeconds)
            {
                return Time.s_Time >= c.m_ResumeTime;
            }
            if (wait is Coroutine)
            {
                return ((Coroutine)wait).m_Done;
            }
            if (wait is AsyncOperation)
            {
                return ((AsyncOperation)wait).isDone;
            }
            return true;
        }

        // Runs the coroutine to its next wait; a yielded IEnumerator runs inside it to its end.
        static void Step(Coroutine c)
        {
            c.m_LastPhase = s_Phase;
            c.m_Wait = null;
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.m_Done = true;
                    return;
                }
                if (c.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0)
                    {
                        c.m_Done = true;
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    c.m_Stack.Push((IEnumerator)current);
                    continue;
                }
                if (current is Coroutine && ((Coroutine)current).m_Done)
                {
                    continue;
                }
                if (current is WaitForSeconds)
                {
                    c.m_ResumeTime = Time.s_Time + ((WaitForSeconds)current).m_Seconds;
                }
                c.m_Wait = current;
                return;
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj != null && !s_DestroyQueue.Contains(obj))
            {
                s_DestroyQueue.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject)
            {
                GameObject go = (GameObject)obj;
                Transform t = go.transform;
                bool active = go.activeInHierarchy;
                if (t.m_Parent != null)
                {
                    t.m_Parent.m_Children.Remove(t);
                    t.m_Parent = null;
                }
                EndTree(go, active);
                MarkTree(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            }
            else if (obj is Component)
            {
                Component c = (Component)obj;
                if (c is MonoBehaviour)
                {
                    End((MonoBehaviour)c);
                }
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else
            {
                // Any other object is only marked destroyed, with no OnDisable or OnDestroy call.
                // Unity calls both on a destroyed ScriptableObject.
                obj.m_Destroyed = true;
            }
        }

        static void End(MonoBehaviour b)
        {
            b.Disable();
            StopCoroutines(b, c => true);
            if (b.m_Awoken)
            {
                Call(b, "OnDestroy");
            }
        }

        static void EndTree(GameObject go, bool active)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    End((MonoBehaviour)c);
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                EndTree(child.m_GameObject, active && child.m_GameObject.m_ActiveSelf);
            }
        }

        static void MarkTree(GameObject go)
        {
            s_Objects.Remove(go);
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components)
            {
                c.m_Destroyed = true;
            }
            foreach (Transform child in go.transform.m_Children)
            {
                MarkTree(child.m_GameObject);
            }
        }

        internal static List<Object> FindObjects(Type type, bool firstOnly)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in s_Objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.m_Components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
                if (firstOnly && found.Count > 0)
                {
                    break;
                }
            }
            return found;
        }

        // Copies the hierarchy and its component types; the copy's root is left inactive.
        internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_ActiveSelf = false;
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.m_Components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.AddComponentQuiet(c.GetType());
                }
            }
            foreach (Transform child in source.transform.m_Children)
            {
                GameObject childCopy = Clone(child.m_GameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
                childCopy.m_ActiveSelf = child.m_GameObject.m_ActiveSelf;
            }
            return copy;
        }

        // Fills each copied component with the original's public and [SerializeField] fields; references
        // into the copied hierarchy are pointed at the copies.
        internal static void CopyFields(Dictionary<Object, Object> map)
        {
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Transform)
                {
                    Transform from = (Transform)pair.Key;
                    Transform to = (Transform)pair.Value;
                    to.localPosition = from.localPosition;
                    to.localRotation = from.localRotation;
                    to.localScale = from.localScale;
                    continue;
                }
                if (pair.Key is Behaviour)
                {
                    ((Behaviour)pair.Value).m_Enabled = ((Behaviour)pair.Key).m_Enabled;
                }
                if (!(pair.Key is Component))
                {
                    continue;
                }
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (IsSerialized(f) || t.Namespace == "UnityEngine")
                        {
                            f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
                        }
                    }
                }
            }
        }

        // A field the editor would save with the object: public or [SerializeField], and not a delegate.
        internal static bool IsSerialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(f.FieldType);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            if ((object)obj != null)
            {
                Object copy;
                return map.TryGetValue(obj, out copy) ? copy : obj;
            }
            if (value is Array)
            {
                Array array = (Array)((Array)value).Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return array;
            }
            if (value is IList && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            // An object of a serializable class of the game's or a library's is copied field by field.
            Type type = value == null ? null : value.GetType();
            // The copy takes the value's runtime type, so a derived instance stays derived. Unity
            // serializes a plain [Serializable] field by its declared type, so its copy would be
            // of that type and lose the derived fields.
            if (type != null && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (IsSerialized(f))
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(value), map));
                    }
                }
                return copy;
            }
            // Any other reference is shared with the original, such as a Dictionary or an object
            // of a class without [Serializable]. Unity does not serialize such values, so its
            // clone keeps whatever the new component's constructor and field initializers gave.
            return value;
        }
    }
}
