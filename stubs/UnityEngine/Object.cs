// Stand-in for UnityEngine.Object, the base of every engine object (no native side, no renderer):
// names, the "destroyed object equals null" rule, Destroy, Instantiate, the Find functions and
// DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal string objectName = "";
        internal bool destroyedFlag;

        public string name
        {
            get { return GetObjectName(); }
            set { SetObjectName(value); }
        }

        internal virtual string GetObjectName()
        {
            return objectName;
        }

        internal virtual void SetObjectName(string value)
        {
            objectName = value;
        }

        /// <summary>True for a real null reference and for an object that has been destroyed.</summary>
        internal static bool IsDead(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyedFlag;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xDead = IsDead(x);
            bool yDead = IsDead(y);
            if (xDead || yDead)
            {
                return xDead && yDead;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object o)
        {
            return !IsDead(o);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return destroyedFlag;
            }
            Object o = other as Object;
            if (ReferenceEquals(o, null))
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        // ---- Destroy ----

        /// <summary>Destroys at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            StandInWorld.QueueDestroy(obj, 0f);
        }

        /// <summary>Destroys once t simulated seconds have passed (at the end of that frame).</summary>
        public static void Destroy(Object obj, float t)
        {
            StandInWorld.QueueDestroy(obj, t);
        }

        /// <summary>Keeps the root of the object's hierarchy across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            StandInWorld.KeepOnLoad(target);
        }

        // ---- Instantiate ----

        public static Object Instantiate(Object original)
        {
            return StandInCloner.Clone(original, null, false, false);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)StandInCloner.Clone(original, null, false, false);
        }

        /// <summary>The copy is placed under parent with the original's local position.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)StandInCloner.Clone(original, parent, true, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)StandInCloner.Clone(original, parent, true, worldPositionStays);
        }

        // ---- Find ----

        /// <summary>The first live object of that type on an active object, in creation order.</summary>
        public static Object FindObjectOfType(Type type)
        {
            List<Object> found = StandInWorld.FindAll(type, true);
            return found.Count > 0 ? found[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        /// <summary>Every live object of that type on an active object, in creation order.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return StandInWorld.FindAll(type, false).ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<Object> found = StandInWorld.FindAll(typeof(T), false);
            T[] result = new T[found.Count];
            for (int i = 0; i < found.Count; i++)
            {
                result[i] = (T)found[i];
            }
            return result;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
