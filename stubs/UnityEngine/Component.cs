// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: components hang on a
// GameObject; the engine calls their lifecycle methods (Awake, OnEnable, Start, Update, OnDisable,
// OnDestroy, found by name); MonoBehaviour adds coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;
        internal bool enabledState;
        internal bool started;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner == null ? null : owner.transformRef; }
        }

        internal override string GetObjectName()
        {
            return ReferenceEquals(owner, null) ? objectName : owner.name;
        }

        internal override void SetObjectName(string value)
        {
            if (ReferenceEquals(owner, null))
            {
                objectName = value;
            }
            else
            {
                owner.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        /// <summary>Turning it off calls OnDisable, on again OnEnable (when the object is active).</summary>
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                if (!ReferenceEquals(owner, null) && !destroyedFlag)
                {
                    StandInWorld.Sync(this);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield at once; the rest runs frame by frame.
        /// A behaviour made with new (no GameObject) runs it on the host's own runner.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StandInScheduler.StartCoroutine(this, routine);
        }

        /// <summary>Calls the parameterless method of that name after time simulated seconds.</summary>
        public void Invoke(string methodName, float time)
        {
            StandInScheduler.Invoke(this, methodName, time);
        }
    }
}
