// Stand-in for the NGUI kit: EventDelegate, a callback kept in a widget's event list: a delegate, or a
// target behaviour and the name of its method, as a prefab saves it; each parameter of the method takes the
// value of its Parameter (an object, or a field or property of it), else its default value.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [Serializable]
    public class Parameter
    {
        public UnityEngine.Object obj;
        public string field;

        public Parameter()
        {
        }

        public Parameter(UnityEngine.Object obj, string field)
        {
            this.obj = obj;
            this.field = field;
        }

        public object value
        {
            get
            {
                if (obj == null || string.IsNullOrEmpty(this.field))
                {
                    return obj;
                }
                Type type = obj.GetType();
                FieldInfo f = type.GetField(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                return f != null ? f.GetValue(obj) : type.GetProperty(this.field).GetValue(obj, null);
            }
        }
    }

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [SerializeField] Parameter[] mParameters;
    [NonSerialized] Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    EventDelegate()
    {
    }

    MethodInfo Method
    {
        get { return Array.Find(mTarget.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic), m => m.Name == mMethodName); }
    }

    public Parameter[] parameters
    {
        get
        {
            if (mParameters == null && mTarget != null)
            {
                mParameters = Array.ConvertAll(Method.GetParameters(), p => new Parameter());
            }
            return mParameters;
        }
    }

    public void Execute()
    {
        if (mCallback != null)
        {
            mCallback();
        }
        else if (mTarget != null)
        {
            MethodInfo method = Method;
            ParameterInfo[] infos = method.GetParameters();
            object[] args = new object[infos.Length];
            for (int i = 0; i < args.Length; i++)
            {
                Parameter parameter = mParameters != null && i < mParameters.Length ? mParameters[i] : null;
                if (parameter != null && parameter.obj != null)
                {
                    object value = parameter.value;
                    args[i] = value == null || infos[i].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, infos[i].ParameterType);
                }
                else
                {
                    args[i] = infos[i].HasDefaultValue ? infos[i].DefaultValue : null;
                }
            }
            try
            {
                method.Invoke(mTarget, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        // A callback may change the list while it runs.
        foreach (EventDelegate del in list.ToArray())
        {
            del.Execute();
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        // A null list throws in this loop, whereas NGUI only logs a warning and returns null.
        foreach (EventDelegate del in list)
        {
            if (del.mCallback == callback)
            {
                return del;
            }
        }
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    public static void Add(List<EventDelegate> list, EventDelegate del)
    {
        // NGUI adds nothing when an equal delegate is already in the list; this stub always
        // appends, so a delegate added twice runs twice.
        list.Add(del);
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        // A null list throws here, whereas NGUI does nothing.
        list.Clear();
        list.Add(new EventDelegate(callback));
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        return list.RemoveAll(del => del.mCallback == callback) > 0;
    }
}
