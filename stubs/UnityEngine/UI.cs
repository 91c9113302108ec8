// Stand-in for UnityEngine.UI (nothing is drawn): Graphic, Text and Image keep what they would
// show; Button, Toggle, Slider, Dropdown and InputField keep their values and fire their events
// when a value changes; ScrollRect keeps its scroll position.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>Something drawn in a rectangle: its transform's position +- the RectTransform's
    /// sizeDelta / 2. An enabled Graphic on an active object is hit by EventSystem.RaycastAll.</summary>
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        private string value = "";

        public int fontSize = 14;
        public bool resizeTextForBestFit;
        public HorizontalWrapMode horizontalOverflow;

        public string text
        {
            get { return value; }
            set { this.value = value ?? ""; }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent clicked = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return clicked; }
            set { clicked = value; }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool on = true;

        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>Setting a different value fires onValueChanged.</summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float min;
        private float max = 1f;
        private bool whole;
        private float current;

        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue
        {
            get { return min; }
            set
            {
                min = value;
                Set(current);
            }
        }

        /// <summary>Changing it clamps the value again (firing onValueChanged if that moves it).</summary>
        public float maxValue
        {
            get { return max; }
            set
            {
                max = value;
                Set(current);
            }
        }

        public bool wholeNumbers
        {
            get { return whole; }
            set
            {
                whole = value;
                Set(current);
            }
        }

        /// <summary>Kept within min..max and rounded with wholeNumbers; a change fires onValueChanged.</summary>
        public float value
        {
            get { return current; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            float v = input;
            if (v < min)
            {
                v = min;
            }
            if (v > max)
            {
                v = max;
            }
            if (whole)
            {
                v = (float)Math.Round(v, MidpointRounding.ToEven);
            }
            if (v == current)
            {
                return;
            }
            current = v;
            onValueChanged.Invoke(v);
        }
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int>
        {
        }

        public class OptionData
        {
            public OptionData(string text)
            {
                this.text = text;
            }

            public string text { get; set; }
        }

        private int selected;
        private List<OptionData> optionList = new List<OptionData>();

        public DropdownEvent onValueChanged = new DropdownEvent();

        public List<OptionData> options
        {
            get { return optionList; }
            set { optionList = value ?? new List<OptionData>(); }
        }

        /// <summary>The chosen option's index (kept within the options, when there are any); a
        /// change fires onValueChanged.</summary>
        public int value
        {
            get { return selected; }
            set
            {
                int v = value;
                if (optionList.Count > 0)
                {
                    v = Math.Max(0, Math.Min(optionList.Count - 1, v));
                }
                if (selected == v)
                {
                    return;
                }
                selected = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        private string content = "";

        public OnChangeEvent onValueChanged = new OnChangeEvent();

        /// <summary>A change fires onValueChanged.</summary>
        public string text
        {
            get { return content; }
            set
            {
                string v = value ?? "";
                if (v == content)
                {
                    return;
                }
                content = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        /// <summary>1 is the top of the content, 0 the bottom.</summary>
        public float verticalNormalizedPosition { get; set; } = 1f;
    }
}
