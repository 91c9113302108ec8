// Stand-in for UnityEngine.GameObject: a named, activatable node that holds components and
// always has a Transform (or a RectTransform once one is added).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Components live in one list with the Transform always at index 0, so
    /// GetComponent&lt;Transform&gt;() finds it first. The public constructors register the new
    /// object with the world right away. The internal constructor leaves that registration to the
    /// code making the copy.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformRef;
        internal bool activeSelfFlag = true;
        internal bool isAsset;
        internal bool keepOnLoad;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            objectName = name;
            transformRef = new Transform();
            transformRef.owner = this;
            components.Add(transformRef);
            StandInWorld.RegisterNewGameObject(this);
        }

        /// <summary>An object made for a copy: not registered until the copy is complete.</summary>
        internal GameObject(string name, bool rectTransform)
        {
            objectName = name;
            transformRef = rectTransform ? new RectTransform() : new Transform();
            transformRef.owner = this;
            components.Add(transformRef);
        }

        public Transform transform
        {
            get { return transformRef; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                GameObject current = this;
                while (current != null)
                {
                    if (!current.activeSelfFlag)
                    {
                        return false;
                    }
                    Transform parent = current.transformRef.parentRef;
                    current = ReferenceEquals(parent, null) ? null : parent.owner;
                }
                return true;
            }
        }

        /// <summary>Active in a scene (not a prefab asset, not destroyed): lifecycle calls apply.</summary>
        internal bool IsLive
        {
            get { return !destroyedFlag && !isAsset && activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            // A destroyed object ignores SetActive here, unlike Unity, where any call on a
            // destroyed GameObject throws MissingReferenceException.
            if (destroyedFlag || activeSelfFlag == value)
            {
                return;
            }
            activeSelfFlag = value;
            StandInWorld.SyncTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)StandInWorld.AddComponent(this, typeof(T));
        }

        public T GetComponent<T>()
        {
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] is T found)
                {
                    result.Add(found);
                }
            }
            return result.ToArray();
        }

        /// <summary>Depth first, this object first (even when inactive); children whose activeSelf is
        /// false are skipped with their descendants unless includeInactive.</summary>
        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            CollectInChildren(transformRef, includeInactive, true, result, true);
            return result.Count > 0 ? result[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            CollectInChildren(transformRef, includeInactive, true, result, false);
            return result.ToArray();
        }

        private static bool CollectInChildren<T>(Transform node, bool includeInactive, bool isStart, List<T> result, bool firstOnly)
        {
            GameObject go = node.owner;
            // The starting object is searched even when it is inactive, unlike Unity, where with
            // includeInactive false a component is returned only from an active GameObject.
            if (!isStart && !includeInactive && !go.activeSelfFlag)
            {
                return false;
            }
            for (int i = 0; i < go.components.Count; i++)
            {
                if (go.components[i] is T found)
                {
                    result.Add(found);
                    if (firstOnly)
                    {
                        return true;
                    }
                }
            }
            for (int i = 0; i < node.children.Count; i++)
            {
                if (CollectInChildren(node.children[i], includeInactive, false, result, firstOnly))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>An active object by name, or by a path from a root ("Canvas/Cards").</summary>
        public static GameObject Find(string name)
        {
            return StandInWorld.FindGameObject(name);
        }
    }
}
