// Stand-in for UnityEngine.Events: UnityEvent and UnityEvent<T0> with runtime listeners
// (AddListener, RemoveListener) and persistent listeners (the inspector wiring of a scene, given
// by the host with AddPersistentListener): a target object, a method name and an optional fixed
// argument.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        private sealed class PersistentCall
        {
            internal Object Target;
            internal MethodInfo Method;
            internal bool HasArgument;
            internal object Argument;
        }

        private List<PersistentCall> persistentCalls = new List<PersistentCall>();

        /// <summary>The types of the arguments Invoke passes (none for UnityEvent).</summary>
        internal abstract Type[] ArgumentTypes { get; }

        internal abstract void ClearRuntimeListeners();

        /// <summary>A dynamic call: the target's method of that name receives Invoke's arguments
        /// (a parameterless one when the event has none, or when no method takes them). The target
        /// is a component (any method, public or private) or a GameObject (e.g. SetActive).</summary>
        public void AddPersistentListener(Object target, string methodName)
        {
            CheckTarget(target, methodName);
            Type[] args = ArgumentTypes;
            MethodInfo method = FindMethod(target.GetType(), methodName, ps => Takes(ps, args));
            if (method == null && args.Length > 0)
            {
                method = FindMethod(target.GetType(), methodName, ps => ps.Length == 0);
            }
            if (method == null)
            {
                throw new ArgumentException("No method " + target.GetType().Name + "." + methodName + " taking (" + Describe(args) + ") for a persistent listener.");
            }
            PersistentCall call = new PersistentCall();
            call.Target = target;
            call.Method = method;
            persistentCalls.Add(call);
        }

        /// <summary>A call with a fixed argument: the target's one-parameter method of that name is
        /// called with it (e.g. SetActive(true), Select("english")).</summary>
        public void AddPersistentListener(Object target, string methodName, object argument)
        {
            CheckTarget(target, methodName);
            object converted = null;
            MethodInfo method = FindMethod(target.GetType(), methodName,
                ps => ps.Length == 1 && TryConvert(argument, ps[0].ParameterType, out converted));
            if (method == null)
            {
                throw new ArgumentException("No method " + target.GetType().Name + "." + methodName + " taking one argument like " + (argument == null ? "null" : argument.GetType().Name) + " for a persistent listener.");
            }
            PersistentCall call = new PersistentCall();
            call.Target = target;
            call.Method = method;
            call.HasArgument = true;
            call.Argument = converted;
            persistentCalls.Add(call);
        }

        /// <summary>Removes the runtime listeners only; the persistent ones stay.</summary>
        public void RemoveAllListeners()
        {
            ClearRuntimeListeners();
        }

        internal void InvokePersistent(object[] args)
        {
            PersistentCall[] calls = persistentCalls.ToArray();
            foreach (PersistentCall call in calls)
            {
                if (Object.IsDead(call.Target))
                {
                    continue;
                }
                object[] callArgs;
                if (call.HasArgument)
                {
                    callArgs = new object[] { call.Argument };
                }
                else if (call.Method.GetParameters().Length == 0)
                {
                    callArgs = null;
                }
                else
                {
                    callArgs = args;
                }
                StandInScheduler.InvokeRethrow(call.Method, call.Target, callArgs);
            }
        }

        /// <summary>A copy for Instantiate: persistent listeners with targets (and Object arguments)
        /// inside the copied hierarchy pointed at the copy; no runtime listeners.</summary>
        internal UnityEventBase CloneRemapped(Dictionary<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (PersistentCall call in persistentCalls)
            {
                PersistentCall c = new PersistentCall();
                c.Target = (Object)StandInCloner.CopyValue(call.Target, map);
                c.Method = call.Method;
                c.HasArgument = call.HasArgument;
                c.Argument = call.Argument is Object ? StandInCloner.CopyValue(call.Argument, map) : call.Argument;
                copy.persistentCalls.Add(c);
            }
            return copy;
        }

        private static void CheckTarget(Object target, string methodName)
        {
            if (Object.IsDead(target))
            {
                throw new ArgumentNullException("target");
            }
            if (string.IsNullOrEmpty(methodName))
            {
                throw new ArgumentNullException("methodName");
            }
        }

        /// <summary>The first method of that name whose parameters fit, on the type or a base type
        /// (the most derived one wins).</summary>
        private static MethodInfo FindMethod(Type type, string name, Func<ParameterInfo[], bool> fits)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && fits(m.GetParameters()))
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        /// <summary>The parameters take arguments of those types, in order.</summary>
        private static bool Takes(ParameterInfo[] ps, Type[] args)
        {
            if (ps.Length != args.Length)
            {
                return false;
            }
            for (int i = 0; i < ps.Length; i++)
            {
                if (!ps[i].ParameterType.IsAssignableFrom(args[i]))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool TryConvert(object value, Type to, out object converted)
        {
            converted = value;
            if (value == null)
            {
                return !to.IsValueType;
            }
            if (to.IsInstanceOfType(value))
            {
                return true;
            }
            try
            {
                if (to.IsEnum && value is IConvertible)
                {
                    converted = Enum.ToObject(to, value);
                    return true;
                }
                if (to.IsPrimitive && value is IConvertible && value.GetType().IsPrimitive)
                {
                    converted = Convert.ChangeType(value, to);
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        private static string Describe(Type[] args)
        {
            List<string> names = new List<string>();
            foreach (Type t in args)
            {
                names.Add(t.Name);
            }
            return string.Join(", ", names);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        internal override Type[] ArgumentTypes
        {
            get { return Type.EmptyTypes; }
        }

        internal override void ClearRuntimeListeners()
        {
            listeners.Clear();
        }

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        /// <summary>Persistent listeners first, then the runtime ones in the order added.</summary>
        public void Invoke()
        {
            InvokePersistent(new object[0]);
            UnityAction[] calls = listeners.ToArray();
            foreach (UnityAction call in calls)
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        internal override Type[] ArgumentTypes
        {
            get { return new Type[] { typeof(T0) }; }
        }

        internal override void ClearRuntimeListeners()
        {
            listeners.Clear();
        }

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        /// <summary>Persistent listeners first, then the runtime ones in the order added.</summary>
        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            UnityAction<T0>[] calls = listeners.ToArray();
            foreach (UnityAction<T0> call in calls)
            {
                call(arg0);
            }
        }
    }
}
