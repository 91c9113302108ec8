// Stand-in for Unity's Instantiate copying (not a Unity API): copies a whole hierarchy with its
// components' fields, points references that lead inside the copied hierarchy at the copy, copies
// UnityEvents' persistent listeners (not the runtime ones), then starts the copy's lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class StandInCloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> FieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, bool hasParent, bool worldPositionStays)
        {
            if (Object.IsDead(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (hasParent && Object.IsDead(parent))
            {
                parent = null;
            }
            GameObject sourceRoot = original as GameObject;
            if (ReferenceEquals(sourceRoot, null))
            {
                Component comp = original as Component;
                if (ReferenceEquals(comp, null) || ReferenceEquals(comp.owner, null))
                {
                    // A plain Object, or a component with no owner, is a memberwise copy, so its
                    // reference-typed fields such as lists stay shared with the original, unlike
                    // Unity, which copies serialized fields into new values.
                    Object copy = original.ShallowCopy();
                    copy.destroyedFlag = false;
                    copy.objectName = original.name + "(Clone)";
                    return copy;
                }
                sourceRoot = comp.owner;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<GameObject> sources = new List<GameObject>();
            StandInWorld.CollectTree(sourceRoot, sources);
            List<GameObject> copies = new List<GameObject>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();

            // 1. The objects, their transforms and empty components.
            foreach (GameObject src in sources)
            {
                Transform srcT = src.transformRef;
                GameObject dst = new GameObject(ReferenceEquals(src, sourceRoot) ? src.name + "(Clone)" : src.name, srcT is RectTransform);
                dst.activeSelfFlag = src.activeSelfFlag;
                Transform dstT = dst.transformRef;
                dstT.localPositionValue = srcT.localPositionValue;
                dstT.localScaleValue = srcT.localScaleValue;
                if (srcT is RectTransform srcRect)
                {
                    ((RectTransform)dstT).sizeDeltaValue = srcRect.sizeDeltaValue;
                }
                map[src] = dst;
                map[srcT] = dstT;
                foreach (Component c in src.components)
                {
                    if (c is Transform)
                    {
                        continue;
                    }
                    Component d = (Component)Activator.CreateInstance(c.GetType(), true);
                    d.owner = dst;
                    dst.components.Add(d);
                    map[c] = d;
                    pairs.Add(new KeyValuePair<Component, Component>(c, d));
                }
                copies.Add(dst);
            }

            // 2. The hierarchy, in the same child order.
            for (int i = 0; i < sources.Count; i++)
            {
                Transform dstT = copies[i].transformRef;
                foreach (Transform child in sources[i].transformRef.children)
                {
                    Transform childCopy = (Transform)map[child];
                    childCopy.parentRef = dstT;
                    dstT.children.Add(childCopy);
                }
            }

            // 3. The fields, with references inside the copied hierarchy pointed at the copy.
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map);
                Behaviour srcB = pair.Key as Behaviour;
                if (srcB != null)
                {
                    ((Behaviour)pair.Value).enabledFlag = srcB.enabledFlag;
                }
            }

            // 4. Placement of the copy's root.
            GameObject root = copies[0];
            Transform rootT = root.transformRef;
            Transform sourceT = sourceRoot.transformRef;
            if (ReferenceEquals(parent, null))
            {
                rootT.localPositionValue = sourceT.position;
            }
            else
            {
                // World position is kept by subtracting the parent's position only, so the
                // parent's scale is not taken into account, unlike Unity, which converts the world
                // position into the parent's local space.
                rootT.localPositionValue = worldPositionStays ? sourceT.position - parent.position : sourceT.localPositionValue;
            }
            bool asset = !ReferenceEquals(parent, null) && parent.owner.isAsset;
            foreach (GameObject copy in copies)
            {
                copy.isAsset = asset;
                StandInWorld.GameObjects.Add(copy);
                foreach (Component c in copy.components)
                {
                    StandInWorld.RegisterComponent(c);
                }
            }
            if (ReferenceEquals(parent, null))
            {
                StandInWorld.AddRoot(root);
            }
            else
            {
                rootT.parentRef = parent;
                parent.children.Add(rootT);
            }

            // 5. Awake / OnEnable on the copy's active components.
            StandInWorld.SyncTree(root);
            return map[original];
        }

        private static FieldInfo[] FieldsOf(Type type)
        {
            FieldInfo[] fields;
            if (!FieldCache.TryGetValue(type, out fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Every instance field below the engine base types is copied, including
                        // private fields without SerializeField and auto-property backing fields,
                        // unlike Unity, which copies only the fields it serializes and leaves the
                        // rest at their initial values.
                        if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        {
                            continue;
                        }
                        list.Add(f);
                    }
                }
                fields = list.ToArray();
                FieldCache[type] = fields;
            }
            return fields;
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component)
                || t == typeof(Object) || t == typeof(object);
        }

        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in FieldsOf(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }

        /// <summary>Objects inside the copy are remapped; arrays and lists are copied element by
        /// element; UnityEvents keep their persistent listeners only; anything else is shared.</summary>
        internal static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            UnityEventBase unityEvent = value as UnityEventBase;
            if (unityEvent != null)
            {
                return unityEvent.CloneRemapped(map);
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                Type element = array.GetType().GetElementType();
                if (!element.IsValueType && copy.Rank == 1)
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                    }
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList source = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type, source.Count);
                foreach (object item in source)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            // Any other reference value, such as an instance of a plain serializable class or a
            // dictionary, is shared by the original and the copy, unlike Unity, which gives the
            // copy its own instance of a serializable class and does not copy dictionaries.
            return value;
        }
    }
}
