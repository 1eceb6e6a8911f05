// Stand-in for Unity's UI components and UnityEvent: they hold values; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;

        /// <summary>
        /// Empty here; Unity's Image resizes its RectTransform to the sprite's size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Selectable : Behaviour
    {
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        float current;
        public float minValue;
        public float maxValue = 1;
        public SliderEvent onValueChanged = new SliderEvent();

        // Clamped to minValue..maxValue; a change calls onValueChanged with the new value.
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v != current)
                {
                    current = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }

    public class RectMask2D : Behaviour
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T arg);

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;

        // Like Unity, an exception in a listener is logged, not thrown to the caller.
        public void Invoke()
        {
            try
            {
                calls?.Invoke();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public class UnityEvent<T>
    {
        UnityAction<T> calls;

        public void AddListener(UnityAction<T> call) => calls += call;
        public void Invoke(T arg) => calls?.Invoke(arg);
    }
}
