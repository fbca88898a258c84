// Stand-in for UnityEngine.UI and UnityEngine.EventSystems (no Unity here): the graphics and controls hold their values; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;

        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }

        public void SetNativeSize()
        {
            if (sprite != null && sprite.texture != null)
            {
                rectTransform.sizeDelta = new Vector2(sprite.texture.width, sprite.texture.height);
            }
        }
    }

    public class Selectable : Behaviour
    {
    }

    public class Toggle : Selectable
    {
        public bool isOn = true;
    }

    public class Slider : Selectable
    {
        public float minValue;
        public float maxValue = 1;
        float v;

        /// <summary>
        /// The setter only clamps and fires no onValueChanged event, unlike Unity's Slider.
        /// </summary>
        public float value { get { return v; } set { v = Math.Max(minValue, Math.Min(maxValue, value)); } }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class EventSystem : Behaviour
    {
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }
}
