// Stand-in for UnityEngine's immediate-mode GUI and the Canvas component: there is no screen, so
// GUI calls check their arguments and draw nothing; a Canvas only keeps its sorting settings.
using System;

namespace UnityEngine
{
    public enum HorizontalWrapMode
    {
        Wrap = 0,
        Overflow = 1
    }

    public sealed class GUIStyle
    {
    }

    public static class GUI
    {
        /// <summary>Nothing to draw on; a null texture is reported as Unity does.</summary>
        public static void DrawTexture(Rect position, Texture image)
        {
            if (Object.IsDead(image))
            {
                Debug.LogError("GUI.DrawTexture: texture is null");
            }
        }

        /// <summary>Nothing to draw on.</summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (style == null)
            {
                throw new ArgumentNullException("style");
            }
        }
    }

    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }
}
