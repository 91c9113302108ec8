// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy (parent, ordered children)
// and positions. World position = parent's world position + local position; rotation and scale
// take no part in the math.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPositionValue;
        internal Vector3 localScaleValue = Vector3.one;

        public Transform parent
        {
            get { return parentRef; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 position
        {
            get
            {
                return ReferenceEquals(parentRef, null) ? localPositionValue : parentRef.position + localPositionValue;
            }
            set
            {
                localPositionValue = ReferenceEquals(parentRef, null) ? value : value - parentRef.position;
            }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
            {
                // An index outside 0..childCount-1 throws ArgumentOutOfRangeException here,
                // whereas Unity throws a UnityException with the same message.
                throw new ArgumentOutOfRangeException("index", "Transform child out of bounds");
            }
            return children[index];
        }

        /// <summary>A direct child by name (inactive ones too); "A/B" walks down a path.</summary>
        public Transform Find(string n)
        {
            if (n == null)
            {
                throw new ArgumentNullException("n");
            }
            string[] parts = n.Split('/');
            Transform current = this;
            foreach (string part in parts)
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.owner.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (ReferenceEquals(next, null))
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>With worldPositionStays the world position is kept, else the local one.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (destroyedFlag)
            {
                return;
            }
            if (IsDead(p))
            {
                p = null;
            }
            if (ReferenceEquals(p, parentRef))
            {
                return;
            }
            for (Transform t = p; !ReferenceEquals(t, null); t = t.parentRef)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: " + name + " cannot be parented under its own child " + p.name);
                    return;
                }
            }
            Vector3 world = position;
            StandInWorld.Detach(this);
            parentRef = p;
            if (ReferenceEquals(p, null))
            {
                StandInWorld.AddRoot(owner);
            }
            else
            {
                p.children.Add(this);
            }
            bool asset = !ReferenceEquals(p, null) && p.owner.isAsset;
            if (asset != owner.isAsset)
            {
                StandInWorld.SetAsset(owner, asset);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            StandInWorld.SyncTree(owner);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void SetSiblingIndex(int index)
        {
            if (ReferenceEquals(parentRef, null))
            {
                StandInWorld.MoveRef(StandInWorld.Roots, owner, index);
            }
            else
            {
                StandInWorld.MoveRef(parentRef.children, this, index);
            }
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Unity's sizeDelta is the size minus the distance between the anchors, so it equals the
        /// rectangle's full size only when the anchors meet at one point. This stub has no anchors
        /// and always treats the value as the full size.
        /// </summary>
        internal Vector2 sizeDeltaValue;

        /// <summary>The rectangle's size; its centre is the transform's position.</summary>
        public Vector2 sizeDelta
        {
            get { return sizeDeltaValue; }
            set { sizeDeltaValue = value; }
        }
    }
}
