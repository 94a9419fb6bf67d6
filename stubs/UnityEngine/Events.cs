// Stand-in for the Unity engine's events (UnityEngine.Events) and pointer handlers
// (UnityEngine.EventSystems). Persistent listeners are the ones a prefab names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class PersistentCall
    {
        public Object target;
        public string method;
        public object arg;
        public bool hasArg;
    }

    public abstract class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> persistentCalls = new List<PersistentCall>();

        protected void InvokePersistent(object[] dynamicArgs)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (!call.target) continue;
                GameObject go = call.target as GameObject ?? ((Component)call.target).gameObject;
                // Unity binds each persistent call to one method on the exact target object. This
                // stub also tries each component of a GameObject target, taking the first public
                // method with that name and argument count, or else a parameterless one.
                IEnumerable<object> receivers = call.target is GameObject ? go.components.Cast<object>().Prepend(go) : new object[] { call.target };
                int argCount = call.hasArg ? 1 : dynamicArgs.Length;
                foreach (object r in receivers)
                {
                    MethodInfo[] named = r.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(x => x.Name == call.method).ToArray();
                    MethodInfo m = named.FirstOrDefault(x => x.GetParameters().Length == argCount) ?? named.FirstOrDefault(x => x.GetParameters().Length == 0);
                    if (m == null) continue;
                    object[] args = m.GetParameters().Length == 0 ? new object[0] : call.hasArg ? new[] { Convert.ChangeType(call.arg, m.GetParameters()[0].ParameterType) } : dynamicArgs;
                    Engine.Guard(() => m.Invoke(r, args.Length == 0 ? null : args));
                    break;
                }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction call in calls.ToArray()) Engine.Guard(() => call());
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> call in calls.ToArray()) Engine.Guard(() => call(arg0));
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Carries no data in this stub, unlike Unity's class, which holds the pointer position and
    /// button.
    /// </summary>
    public class PointerEventData { }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
