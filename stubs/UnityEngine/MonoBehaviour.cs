// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, the base of scripts, with its lifecycle and coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_OnEnableCalled;

        // Awake once, then OnEnable, as the behaviour comes alive on an active object.
        internal void Activate()
        {
            if (m_Destroyed || !m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (!m_Awoken)
            {
                m_Awoken = true;
                PlayerLoop.Call(this, "Awake");
            }
            if (enabled && !m_OnEnableCalled && !m_Destroyed && m_GameObject.activeInHierarchy)
            {
                m_OnEnableCalled = true;
                PlayerLoop.Call(this, "OnEnable");
            }
        }

        internal void Disable()
        {
            if (m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                PlayerLoop.Call(this, "OnDisable");
            }
        }

        internal override void EnabledChanged()
        {
            if (enabled)
            {
                Activate();
            }
            else
            {
                Disable();
            }
        }

        // Runs the routine at once up to its first yield; the frame loop resumes it after that.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            PlayerLoop.StartCoroutine(coroutine);
            return coroutine;
        }

        // Starts the behaviour's method of that name, which returns an IEnumerator.
        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null, 0);
        }

        // The same, handing value to the method's one parameter.
        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutine(methodName, new object[] { value }, 1);
        }

        Coroutine StartCoroutine(string methodName, object[] args, int parameters)
        {
            MethodInfo method = PlayerLoop.FindMethod(GetType(), methodName, parameters);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            Coroutine coroutine = StartCoroutine((IEnumerator)method.Invoke(this, args));
            if (coroutine != null)
            {
                coroutine.m_MethodName = methodName;
            }
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            PlayerLoop.StopCoroutines(this, c => c.m_Routine == routine);
        }

        public void StopCoroutine(string methodName)
        {
            PlayerLoop.StopCoroutines(this, c => c.m_MethodName == methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_Owner == this)
            {
                routine.m_Done = true;
            }
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.StopCoroutines(this, c => true);
        }

        // Calls the behaviour's method of that name after the delay, as a coroutine named after it.
        public void Invoke(string methodName, float time)
        {
            Coroutine coroutine = StartCoroutine(InvokeRoutine(methodName, time));
            if (coroutine != null)
            {
                coroutine.m_MethodName = "Invoke:" + methodName;
            }
        }

        IEnumerator InvokeRoutine(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            PlayerLoop.Call(this, methodName);
        }

        public void CancelInvoke(string methodName)
        {
            PlayerLoop.StopCoroutines(this, c => c.m_MethodName == "Invoke:" + methodName);
        }
    }
}
