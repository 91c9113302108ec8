// Stand-in for the Unity engine's object registry and player loop internals (not a Unity API):
// which objects exist, scene roots, prefab assets, the lifecycle calls (Awake, OnEnable, Start,
// Update, OnDisable, OnDestroy), end-of-frame destruction and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class StandInWorld
    {
        private sealed class Hooks
        {
            internal MethodInfo Awake;
            internal MethodInfo OnEnable;
            internal MethodInfo Start;
            internal MethodInfo Update;
            internal MethodInfo OnDisable;
            internal MethodInfo OnDestroy;
        }

        private sealed class PendingDestroy
        {
            internal Object Target;
            internal double Due;
        }

        private sealed class SceneEntry
        {
            internal string Name;
            internal Action Build;
        }

        internal static readonly List<GameObject> GameObjects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<GameObject> PrefabRoots = new List<GameObject>();
        private static readonly List<Component> Ticking = new List<Component>();
        private static readonly List<PendingDestroy> Destroys = new List<PendingDestroy>();
        private static readonly List<SceneEntry> Scenes = new List<SceneEntry>();
        private static readonly Dictionary<Type, Hooks> HookCache = new Dictionary<Type, Hooks>();

        internal static bool Building;
        private static int pendingSceneIndex = -1;
        internal static Scene ActiveScene = new Scene("", -1);

        // ---- list helpers (by reference: destroyed objects compare equal to each other) ----

        internal static int IndexOfRef<T>(List<T> list, T item) where T : class
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (ReferenceEquals(list[i], item))
                {
                    return i;
                }
            }
            return -1;
        }

        internal static bool RemoveRef<T>(List<T> list, T item) where T : class
        {
            int index = IndexOfRef(list, item);
            if (index < 0)
            {
                return false;
            }
            list.RemoveAt(index);
            return true;
        }

        // ---- registration ----

        internal static void RegisterNewGameObject(GameObject go)
        {
            GameObjects.Add(go);
            Roots.Add(go);
            RegisterComponent(go.transformRef);
        }

        internal static void RegisterComponent(Component c)
        {
            Components.Add(c);
            Hooks hooks = GetHooks(c.GetType());
            if (hooks.Start != null || hooks.Update != null || c is Animator)
            {
                Ticking.Add(c);
            }
        }

        internal static void AddRoot(GameObject go)
        {
            Roots.Add(go);
        }

        /// <summary>Takes the transform out of its parent's children (or out of the roots).</summary>
        internal static void Detach(Transform t)
        {
            if (ReferenceEquals(t.parentRef, null))
            {
                RemoveRef(Roots, t.owner);
            }
            else
            {
                RemoveRef(t.parentRef.children, t);
            }
        }

        /// <summary>Moves the item to that index of the list (clamped to its ends).</summary>
        internal static void MoveRef<T>(List<T> list, T item, int index) where T : class
        {
            if (!RemoveRef(list, item))
            {
                return;
            }
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), item);
        }

        internal static void SetAsset(GameObject go, bool asset)
        {
            go.isAsset = asset;
            foreach (Transform child in go.transformRef.children)
            {
                SetAsset(child.owner, asset);
            }
        }

        internal static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            RemoveRef(Roots, go);
            PrefabRoots.Add(go);
            go.isAsset = true;
            return go;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (Object.IsDead(go))
            {
                // Unity raises MissingReferenceException for a destroyed GameObject, not
                // NullReferenceException.
                throw new NullReferenceException("AddComponent on a destroyed GameObject");
            }
            if (type == typeof(Transform))
            {
                return go.transformRef;
            }
            if (type == typeof(RectTransform))
            {
                return MakeRectTransform(go);
            }
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                throw new ArgumentException("AddComponent: " + type.FullName + " is not a concrete component type");
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            RegisterComponent(c);
            Sync(c);
            return c;
        }

        private static RectTransform MakeRectTransform(GameObject go)
        {
            Transform old = go.transformRef;
            RectTransform rt = old as RectTransform;
            if (rt != null)
            {
                return rt;
            }
            rt = new RectTransform();
            rt.owner = go;
            rt.localPositionValue = old.localPositionValue;
            rt.localScaleValue = old.localScaleValue;
            rt.parentRef = old.parentRef;
            foreach (Transform child in old.children)
            {
                child.parentRef = rt;
                rt.children.Add(child);
            }
            old.children.Clear();
            if (!ReferenceEquals(old.parentRef, null))
            {
                List<Transform> siblings = old.parentRef.children;
                siblings[IndexOfRef(siblings, old)] = rt;
            }
            go.components[IndexOfRef(go.components, old)] = rt;
            go.transformRef = rt;
            old.destroyedFlag = true;
            RegisterComponent(rt);
            return rt;
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (ReferenceEquals(go, null))
            {
                Component c = target as Component;
                go = ReferenceEquals(c, null) ? null : c.owner;
            }
            if (Object.IsDead(go) || go.isAsset)
            {
                return;
            }
            Transform root = go.transformRef;
            while (!ReferenceEquals(root.parentRef, null))
            {
                root = root.parentRef;
            }
            root.owner.keepOnLoad = true;
        }

        // ---- lifecycle ----

        private static Hooks GetHooks(Type type)
        {
            Hooks hooks;
            if (!HookCache.TryGetValue(type, out hooks))
            {
                hooks = new Hooks();
                hooks.Awake = FindParameterless(type, "Awake");
                hooks.OnEnable = FindParameterless(type, "OnEnable");
                hooks.Start = FindParameterless(type, "Start");
                hooks.Update = FindParameterless(type, "Update");
                hooks.OnDisable = FindParameterless(type, "OnDisable");
                hooks.OnDestroy = FindParameterless(type, "OnDestroy");
                HookCache[type] = hooks;
            }
            return hooks;
        }

        /// <summary>A parameterless instance method of that name, private or public, declared on the
        /// type or a base type (the most derived one wins).</summary>
        internal static MethodInfo FindParameterless(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        /// <summary>Calls a lifecycle method; an exception is logged (as Unity does) and swallowed.</summary>
        private static void Call(Component c, MethodInfo method)
        {
            if (method == null)
            {
                return;
            }
            // Any hook that returns an IEnumerator, including Awake, is started as a coroutine
            // here, unlike Unity, where Awake cannot act as one.
            object result = StandInScheduler.InvokeLogged(method, c);
            IEnumerator routine = result as IEnumerator;
            MonoBehaviour mb = c as MonoBehaviour;
            if (routine != null && mb != null)
            {
                StandInScheduler.StartCoroutine(mb, routine);
            }
        }

        /// <summary>Brings one component's Awake / OnEnable / OnDisable state in line with its
        /// object: active in a scene (and, for a Behaviour, enabled). While a scene is being built
        /// nothing is switched on.</summary>
        internal static void Sync(Component c)
        {
            if (c.destroyedFlag || ReferenceEquals(c.owner, null))
            {
                return;
            }
            Hooks hooks = GetHooks(c.GetType());
            if (c.owner.IsLive)
            {
                if (!c.awoken)
                {
                    if (Building)
                    {
                        return;
                    }
                    c.awoken = true;
                    Call(c, hooks.Awake);
                    if (c.destroyedFlag || !c.owner.IsLive)
                    {
                        return;
                    }
                }
                Behaviour b = c as Behaviour;
                bool wanted = b == null || b.enabledFlag;
                if (wanted && !c.enabledState)
                {
                    if (Building)
                    {
                        return;
                    }
                    c.enabledState = true;
                    Call(c, hooks.OnEnable);
                }
                else if (!wanted && c.enabledState)
                {
                    c.enabledState = false;
                    Call(c, hooks.OnDisable);
                }
            }
            else
            {
                if (c.enabledState)
                {
                    c.enabledState = false;
                    Call(c, hooks.OnDisable);
                }
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    StandInScheduler.StopCoroutines(mb);
                }
            }
        }

        internal static void CollectTree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            Transform t = go.transformRef;
            for (int i = 0; i < t.children.Count; i++)
            {
                CollectTree(t.children[i].owner, into);
            }
        }

        /// <summary>Syncs every component of the object and its descendants, depth first.</summary>
        internal static void SyncTree(GameObject go)
        {
            List<GameObject> tree = new List<GameObject>();
            CollectTree(go, tree);
            SyncAll(ComponentsOf(tree));
        }

        /// <summary>Every component of the objects, in their order.</summary>
        private static List<Component> ComponentsOf(List<GameObject> tree)
        {
            List<Component> comps = new List<Component>();
            foreach (GameObject node in tree)
            {
                comps.AddRange(node.components);
            }
            return comps;
        }

        /// <summary>Built-in components (not scripts) first, as Unity has them ready before any
        /// script's Awake; then every script in the given order.</summary>
        private static void SyncAll(List<Component> comps)
        {
            foreach (Component c in comps)
            {
                if (!(c is MonoBehaviour))
                {
                    Sync(c);
                }
            }
            foreach (Component c in comps)
            {
                if (c is MonoBehaviour)
                {
                    Sync(c);
                }
            }
        }

        internal static void RunStarts()
        {
            Component[] snapshot = Ticking.ToArray();
            foreach (Component c in snapshot)
            {
                if (!c.started && c.enabledState && !c.destroyedFlag)
                {
                    c.started = true;
                    Call(c, GetHooks(c.GetType()).Start);
                }
            }
        }

        internal static void RunUpdates()
        {
            Component[] snapshot = Ticking.ToArray();
            foreach (Component c in snapshot)
            {
                if (c.started && c.enabledState && !c.destroyedFlag)
                {
                    MethodInfo update = GetHooks(c.GetType()).Update;
                    if (update != null)
                    {
                        StandInScheduler.InvokeLogged(update, c);
                    }
                }
            }
        }

        internal static void RunAnimators(float deltaTime)
        {
            Component[] snapshot = Ticking.ToArray();
            foreach (Component c in snapshot)
            {
                Animator animator = c as Animator;
                if (animator != null && animator.enabledState && !animator.destroyedFlag)
                {
                    animator.Advance(deltaTime);
                }
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (Object.IsDead(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            GameObject holder = !ReferenceEquals(go, null) ? go : (ReferenceEquals(comp, null) ? null : comp.owner);
            if (!ReferenceEquals(holder, null) && holder.isAsset)
            {
                Debug.LogError("Destroying assets is not permitted: " + obj.name);
                return;
            }
            PendingDestroy entry = new PendingDestroy();
            entry.Target = obj;
            entry.Due = StandInScheduler.Now + Math.Max(0f, delay);
            Destroys.Add(entry);
        }

        /// <summary>Destroys now. With callbacks, OnDisable then OnDestroy run on the components.</summary>
        internal static void DestroyNow(Object obj, bool callbacks)
        {
            if (Object.IsDead(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (!ReferenceEquals(go, null))
            {
                DestroyGameObject(go, callbacks);
                return;
            }
            Component c = obj as Component;
            if (!ReferenceEquals(c, null))
            {
                if (c is Transform && !ReferenceEquals(c.owner, null))
                {
                    Debug.LogError("Can't destroy Transform component of " + c.name + "; destroy the GameObject instead.");
                    return;
                }
                if (callbacks)
                {
                    Hooks hooks = GetHooks(c.GetType());
                    if (c.enabledState)
                    {
                        c.enabledState = false;
                        Call(c, hooks.OnDisable);
                    }
                    if (c.awoken)
                    {
                        Call(c, hooks.OnDestroy);
                    }
                }
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    StandInScheduler.Forget(mb);
                }
                if (!ReferenceEquals(c.owner, null))
                {
                    RemoveRef(c.owner.components, c);
                }
                c.destroyedFlag = true;
                return;
            }
            obj.destroyedFlag = true;
        }

        private static void DestroyGameObject(GameObject go, bool callbacks)
        {
            List<GameObject> tree = new List<GameObject>();
            CollectTree(go, tree);
            List<Component> comps = ComponentsOf(tree);
            if (callbacks)
            {
                foreach (Component c in comps)
                {
                    if (c.enabledState && !c.destroyedFlag)
                    {
                        c.enabledState = false;
                        Call(c, GetHooks(c.GetType()).OnDisable);
                    }
                }
                foreach (Component c in comps)
                {
                    if (c.awoken && !c.destroyedFlag)
                    {
                        Call(c, GetHooks(c.GetType()).OnDestroy);
                    }
                }
            }
            if (!go.destroyedFlag)
            {
                Detach(go.transformRef);
                go.transformRef.parentRef = null;
            }
            foreach (GameObject node in tree)
            {
                node.destroyedFlag = true;
                foreach (Component c in node.components)
                {
                    c.destroyedFlag = true;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        StandInScheduler.Forget(mb);
                    }
                }
            }
            RemoveRef(PrefabRoots, go);
        }

        /// <summary>The end of a frame: due destroys, then a requested scene load (repeated while
        /// either has work).</summary>
        internal static void EndOfFrame()
        {
            for (int round = 0; round < 100; round++)
            {
                bool worked = false;
                double now = StandInScheduler.Now + StandInScheduler.Epsilon;
                List<PendingDestroy> due = Destroys.FindAll(d => d.Due <= now);
                if (due.Count > 0)
                {
                    Destroys.RemoveAll(d => d.Due <= now);
                    foreach (PendingDestroy d in due)
                    {
                        DestroyNow(d.Target, true);
                    }
                    worked = true;
                }
                if (pendingSceneIndex >= 0)
                {
                    int index = pendingSceneIndex;
                    pendingSceneIndex = -1;
                    LoadSceneNow(index);
                    worked = true;
                }
                if (!worked)
                {
                    break;
                }
            }
            Compact();
        }

        private static void Compact()
        {
            GameObjects.RemoveAll(g => g.destroyedFlag);
            Components.RemoveAll(c => c.destroyedFlag);
            Ticking.RemoveAll(c => c.destroyedFlag);
            Destroys.RemoveAll(d => Object.IsDead(d.Target));
        }

        // ---- scenes ----

        internal static void RegisterScene(string name, Action build)
        {
            SceneEntry entry = new SceneEntry();
            entry.Name = name;
            entry.Build = build;
            Scenes.Add(entry);
        }

        internal static int SceneIndexOf(string name)
        {
            for (int i = 0; i < Scenes.Count; i++)
            {
                if (Scenes[i].Name == name)
                {
                    return i;
                }
            }
            return -1;
        }

        internal static void RequestScene(int index)
        {
            if (index < 0 || index >= Scenes.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded: it is not registered (" + Scenes.Count + " scenes).");
                return;
            }
            pendingSceneIndex = index;
        }

        internal static void RequestScene(string name)
        {
            int index = SceneIndexOf(name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered.");
                return;
            }
            pendingSceneIndex = index;
        }

        private static void LoadSceneNow(int index)
        {
            foreach (GameObject root in Roots.ToArray())
            {
                if (!root.keepOnLoad && !root.destroyedFlag && !root.isAsset)
                {
                    DestroyNow(root, true);
                }
            }
            SceneEntry entry = Scenes[index];
            ActiveScene = new Scene(entry.Name, index);
            Building = true;
            try
            {
                entry.Build();
            }
            finally
            {
                Building = false;
            }
            SyncAll(new List<Component>(Components));
        }

        // ---- finding ----

        internal static List<Object> FindAll(Type type, bool firstOnly)
        {
            List<Object> result = new List<Object>();
            if (type == null)
            {
                return result;
            }
            if (type == typeof(GameObject))
            {
                foreach (GameObject go in GameObjects)
                {
                    if (go.IsLive)
                    {
                        result.Add(go);
                        if (firstOnly)
                        {
                            break;
                        }
                    }
                }
                return result;
            }
            foreach (Component c in Components)
            {
                if (!c.destroyedFlag && type.IsInstanceOfType(c) && c.owner.IsLive)
                {
                    result.Add(c);
                    if (firstOnly)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        internal static GameObject FindGameObject(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in GameObjects)
                {
                    if (go.IsLive && go.name == name)
                    {
                        return go;
                    }
                }
                return null;
            }
            string[] parts = name.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return null;
            }
            foreach (GameObject root in Roots)
            {
                if (root.IsLive && root.name == parts[0])
                {
                    GameObject found = FindPath(root, parts, 1);
                    if (!ReferenceEquals(found, null))
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        private static GameObject FindPath(GameObject node, string[] parts, int index)
        {
            if (index == parts.Length)
            {
                return node;
            }
            foreach (Transform child in node.transformRef.children)
            {
                if (child.owner.activeSelfFlag && child.owner.name == parts[index])
                {
                    GameObject found = FindPath(child.owner, parts, index + 1);
                    if (!ReferenceEquals(found, null))
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>Live objects in hierarchy order: roots in order, each depth first.</summary>
        internal static List<GameObject> HierarchyOrder()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject root in Roots)
            {
                if (!root.destroyedFlag && !root.isAsset)
                {
                    CollectTree(root, result);
                }
            }
            return result;
        }

        // ---- reset ----

        /// <summary>Every object and prefab gone without callbacks; scenes and queues emptied.</summary>
        internal static void Reset()
        {
            foreach (GameObject go in GameObjects)
            {
                go.destroyedFlag = true;
                foreach (Component c in go.components)
                {
                    c.destroyedFlag = true;
                }
            }
            foreach (Component c in Components)
            {
                c.destroyedFlag = true;
            }
            GameObjects.Clear();
            Components.Clear();
            Roots.Clear();
            PrefabRoots.Clear();
            Ticking.Clear();
            Destroys.Clear();
            Scenes.Clear();
            Building = false;
            pendingSceneIndex = -1;
            ActiveScene = new Scene("", -1);
        }
    }
}
