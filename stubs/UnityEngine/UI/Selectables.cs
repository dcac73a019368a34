// Stand-in for the UnityEngine.UI controls: their values and events work as in Unity; the player's actions drive them.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>Interactable itself and under no CanvasGroup that turns interaction off.</summary>
        public virtual bool IsInteractable()
        {
            if (!interactable)
            {
                return false;
            }
            // Every CanvasGroup up to the root counts here; Unity stops this walk at a group that
            // has ignoreParentGroups set.
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.interactable)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool _isOn;

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value)
                {
                    return;
                }
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        string _text = "";

        public string text
        {
            get { return _text; }
            set
            {
                value = value ?? "";
                if (_text == value)
                {
                    return;
                }
                _text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        float _value;

        public float value
        {
            get { return _value; }
            set
            {
                // The value is always clamped to 0 to 1 here; Unity clamps it to the slider's
                // minValue and maxValue and can round it to whole numbers.
                float v = Mathf.Clamp01(value);
                if (_value == v)
                {
                    return;
                }
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
    }
}
