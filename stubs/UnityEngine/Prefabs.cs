// Stand-in for the Unity engine (UnityEngine): prefab assets. No prefab files exist, so a prefab is a
// blank placeholder: an object carrying the component its asset stands for, whose serialized references
// are filled with blank objects. Assets/Resources/Prefabs.txt maps an asset id to its class where the
// two names differ ("assetId ClassName" a line), and holds what the prefab wires: "assetId/child/path
// Name" makes that child object, carrying the component Name, or, when Name is a method of a component
// above it, a button whose click calls that method; "field.Method" calls the method of the component a
// field above holds; "inactive" saves the object inactive; a field of the asset's component puts the
// object it holds at that path; "field=value" sets a field of a component on that object (the asset's
// root when the path is empty): an array field takes the components of the children named in the
// value ("a,b,...", an empty name leaving its element empty; a list field too; a list of texts takes
// the texts), a reference field no value (left empty, its blank object gone) or the path of the object
// it holds from the prefab's root, another field the value itself. A serialized field named after an
// asset holds that asset; one of a game component that an object above it carries holds the nearest
// one's (a prefab's reference to the part it lies in); a component named on a line that the object
// already holds is filled as the prefab's own. A handler
// written "Method(Type.field)" is handed that field of the component Type on the object or above it
// ("Method(GameObject)": the object itself); on an object with an onChange list (a slider, a toggle) a
// handler runs on a change instead of a click. A serialized field holding an asset other than an object
// (a texture, a material) holds a blank one.
// "Type.enabled=false" saves that component disabled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    static class Prefabs
    {
        static List<KeyValuePair<string, string>> s_Lines;

        internal static Object Load(string path, Type type)
        {
            string assetId = Path.GetFileName(path);
            string className = assetId;
            foreach (KeyValuePair<string, string> line in Lines())
            {
                if (line.Key == assetId)
                {
                    className = line.Value;
                }
            }
            GameObject prefab = Placeholder(assetId, FindComponentType(className), 2, null);
            foreach (KeyValuePair<string, string> line in Lines())
            {
                if (line.Key.StartsWith(assetId + "/", StringComparison.Ordinal))
                {
                    Wire(prefab, line.Key.Substring(assetId.Length + 1), line.Value);
                }
            }
            return type == typeof(GameObject) ? (Object)prefab : prefab.GetComponent(type);
        }

        static List<KeyValuePair<string, string>> Lines()
        {
            if (s_Lines == null)
            {
                s_Lines = new List<KeyValuePair<string, string>>();
                string file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", "Prefabs.txt");
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length == 2)
                        {
                            s_Lines.Add(new KeyValuePair<string, string>(parts[0], parts[1]));
                        }
                    }
                }
            }
            return s_Lines;
        }

        // The child at the path (made where missing) gets the component, or a button calling the handler; or the object a
        // field of the asset's component holds is put at the path.
        static void Wire(GameObject prefab, string path, string name)
        {
            int slash = path.LastIndexOf('/');
            Transform t = Walk(prefab.transform, path.Substring(0, slash + 1));
            foreach (MonoBehaviour component in prefab.GetComponents<MonoBehaviour>())
            {
                FieldInfo field = component.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                Object held = field == null ? null : field.GetValue(component) as Object;
                Transform placed = held is GameObject ? ((GameObject)held).transform : held is Component ? ((Component)held).transform : null;
                if (placed != null)
                {
                    placed.SetParent(t, false);
                    placed.name = path.Substring(slash + 1);
                    return;
                }
            }
            t = Walk(t, path.Substring(slash + 1));
            if (name == "inactive")
            {
                t.gameObject.m_ActiveSelf = false;
                return;
            }
            if (name.Contains("="))
            {
                SetField(t, name.Substring(0, name.IndexOf('=')), name.Substring(name.IndexOf('=') + 1));
                return;
            }
            string[] call = name.Split('(', ')');
            string[] target = call[0].Split('.');
            Type componentType = FindComponentType(name);
            if (componentType != null)
            {
                Component component = t.gameObject.GetComponent(componentType);
                if (component == null && componentType != typeof(Transform))
                {
                    component = t.gameObject.AddComponentQuiet(componentType);
                }
                if (component is MonoBehaviour)
                {
                    Fill(component, t.gameObject, 2);
                }
                return;
            }
            for (Transform owner = t; owner != null; owner = owner.parent)
            {
                foreach (MonoBehaviour component in owner.gameObject.GetComponents<MonoBehaviour>())
                {
                    FieldInfo field = component.GetType().GetField(target[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    MonoBehaviour b = target.Length == 1 ? component : field == null ? null : field.GetValue(component) as MonoBehaviour;
                    if (b != null && Array.Exists(b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic), m => m.Name == target[target.Length - 1]))
                    {
                        EventDelegate del = new EventDelegate(b, target[target.Length - 1]);
                        if (call.Length > 1)
                        {
                            del.parameters[0] = Argument(t, call[1]);
                        }
                        Events(t.gameObject).Add(del);
                        return;
                    }
                }
            }
            throw new ArgumentException("Prefabs.txt: " + prefab.name + "/" + path + ": no component or handler " + name);
        }

        // A slider's or toggle's onChange list, else the click list of the object's button.
        static List<EventDelegate> Events(GameObject go)
        {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                FieldInfo onChange = b.GetType().GetField("onChange");
                if (onChange != null && onChange.FieldType == typeof(List<EventDelegate>))
                {
                    return (List<EventDelegate>)onChange.GetValue(b);
                }
            }
            UIButton button = go.GetComponent<UIButton>() ?? (UIButton)go.AddComponentQuiet(typeof(UIButton));
            return button.onClick;
        }

        static EventDelegate.Parameter Argument(Transform t, string argument)
        {
            string[] parts = argument.Split('.');
            if (parts[0] == "GameObject")
            {
                return new EventDelegate.Parameter(t.gameObject, null);
            }
            Type type = FindComponentType(parts[0]);
            for (Transform owner = t; owner != null; owner = owner.parent)
            {
                Component component = owner.gameObject.GetComponent(type);
                if (component != null)
                {
                    return new EventDelegate.Parameter(component, parts.Length > 1 ? parts[1] : null);
                }
            }
            throw new ArgumentException("Prefabs.txt: no " + parts[0] + " at or above " + t.name);
        }

        static void SetField(Transform t, string fieldName, string value)
        {
            if (fieldName.EndsWith(".enabled", StringComparison.Ordinal))
            {
                Type type = FindComponentType(fieldName.Substring(0, fieldName.Length - ".enabled".Length));
                ((Behaviour)t.gameObject.GetComponent(type)).m_Enabled = bool.Parse(value);
                return;
            }
            foreach (Component component in t.gameObject.GetComponents<Component>())
            {
                FieldInfo f = component.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null)
                {
                    continue;
                }
                bool isList = f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>);
                if (typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    // The blank object made for the field goes with it; a value names the object, by its path from the
                    // prefab's root, that the field holds instead.
                    Object held = (Object)f.GetValue(component);
                    Transform heldTransform = held is GameObject ? ((GameObject)held).transform : held is Component ? ((Component)held).transform : null;
                    if (heldTransform != null && heldTransform.parent == t)
                    {
                        heldTransform.SetParent(null, false);
                    }
                    Transform root = t;
                    while (root.parent != null)
                    {
                        root = root.parent;
                    }
                    GameObject target = value.Length == 0 ? null : root.Find(value).gameObject;
                    f.SetValue(component, target == null || f.FieldType == typeof(GameObject) ? (object)target : target.GetComponent(f.FieldType));
                    return;
                }
                if (!f.FieldType.IsArray && !isList)
                {
                    f.SetValue(component, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value) : Convert.ChangeType(value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                    return;
                }
                string[] childNames = value.Split(',');
                Type elementType = isList ? f.FieldType.GetGenericArguments()[0] : f.FieldType.GetElementType();
                IList items = isList ? (IList)Activator.CreateInstance(f.FieldType) : Array.CreateInstance(elementType, childNames.Length);
                for (int i = 0; i < childNames.Length; i++)
                {
                    if (childNames[i].Length == 0)
                    {
                        continue;
                    }
                    object item = childNames[i];
                    if (elementType != typeof(string))
                    {
                        GameObject child = t.Find(childNames[i]).gameObject;
                        item = elementType == typeof(GameObject) ? (object)child : child.GetComponent(elementType);
                    }
                    if (isList)
                        items.Add(item);
                    else
                        items[i] = item;
                }
                f.SetValue(component, items);
                return;
            }
            throw new ArgumentException("Prefabs.txt: " + t.name + ": no field " + fieldName);
        }

        static Transform Walk(Transform t, string path)
        {
            foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                Transform child = t.Find(part);
                if (child == null)
                {
                    child = Placeholder(part, null, 0, t).transform;
                }
                t = child;
            }
            return t;
        }

        static Type FindComponentType(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type t in assembly.GetTypes())
                {
                    if (t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                    {
                        return t;
                    }
                }
            }
            return null;
        }

        // An object outside the scene (no life cycle until instantiated) with the component and its
        // serialized fields filled, down to the given depth of placeholder objects.
        static GameObject Placeholder(string name, Type componentType, int depth, Transform parent)
        {
            GameObject go = new GameObject(name);
            PlayerLoop.Objects.Remove(go);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            if (componentType != null && !componentType.IsAbstract && componentType != typeof(Transform))
            {
                Component component = go.AddComponentQuiet(componentType);
                Fill(component, go, depth);
            }
            return go;
        }

        // The component of a game type that the nearest object above the owner carries, if any.
        static Component RootComponent(GameObject owner, Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.Assembly == typeof(Component).Assembly)
            {
                return null;
            }
            for (Transform t = owner.transform.parent; t != null; t = t.parent)
            {
                Component c = t.GetComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        static void Fill(Component component, GameObject owner, int depth)
        {
            for (Type t = component.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!PlayerLoop.IsSerialized(f) || f.GetValue(component) != null)
                    {
                        continue;
                    }
                    Type type = f.FieldType;
                    Component rootComponent = RootComponent(owner, type);
                    if (rootComponent != null)
                    {
                        f.SetValue(component, rootComponent);
                    }
                    else if (depth > 0 && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && Lines().Exists(line => line.Key == f.Name))
                    {
                        f.SetValue(component, Load(f.Name, type));
                    }
                    else if (depth > 0 && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
                    {
                        GameObject child = Placeholder(f.Name, type == typeof(GameObject) ? null : type, depth - 1, owner.transform);
                        f.SetValue(component, type == typeof(GameObject) ? (object)child : child.GetComponent(type));
                    }
                    else if (type.IsArray)
                    {
                        f.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                    }
                    else if (typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject) && !type.IsAbstract)
                    {
                        // Art and the other assets it refers to: blank ones.
                        Object asset = (Object)Activator.CreateInstance(type, true);
                        asset.name = f.Name;
                        f.SetValue(component, asset);
                    }
                    else if (type == typeof(string))
                    {
                        f.SetValue(component, string.Empty);
                    }
                    else if (typeof(IList).IsAssignableFrom(type) || (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type)))
                    {
                        if (type.GetConstructor(Type.EmptyTypes) != null)
                        {
                            f.SetValue(component, Activator.CreateInstance(type));
                        }
                    }
                }
            }
        }
    }
}
