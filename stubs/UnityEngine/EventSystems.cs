// Stand-in for UnityEngine.EventSystems: the current EventSystem and its RaycastAll, which finds
// the enabled Graphics (Image, Text) on active objects whose rectangle holds a screen point.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>The enabled EventSystem (set when one is enabled, cleared when it is disabled).</summary>
        public static EventSystem current { get; set; }

        /// <summary>Clears the list, then adds the hits topmost first: a Graphic later in the
        /// hierarchy (roots in order, each depth first) is drawn over an earlier one. The rectangle
        /// is transform.position +- RectTransform.sizeDelta / 2, in Input.mousePosition's units.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            Vector2 point = eventData.position;
            List<GameObject> order = StandInWorld.HierarchyOrder();
            for (int i = order.Count - 1; i >= 0; i--)
            {
                GameObject go = order[i];
                if (!go.IsLive)
                {
                    continue;
                }
                Graphic graphic = go.GetComponent<Graphic>();
                if (graphic == null || !graphic.enabled)
                {
                    continue;
                }
                RectTransform rect = go.transform as RectTransform;
                Vector2 size = rect == null ? Vector2.zero : rect.sizeDelta;
                Vector3 centre = go.transform.position;
                float halfW = System.Math.Abs(size.x) / 2f;
                float halfH = System.Math.Abs(size.y) / 2f;
                if (point.x >= centre.x - halfW && point.x <= centre.x + halfW
                    && point.y >= centre.y - halfH && point.y <= centre.y + halfH)
                {
                    RaycastResult hit = new RaycastResult();
                    hit.gameObject = go;
                    raycastResults.Add(hit);
                }
            }
        }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (ReferenceEquals(current, this))
            {
                current = null;
            }
        }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        /// <summary>The screen point, in Input.mousePosition's units.</summary>
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }
}
