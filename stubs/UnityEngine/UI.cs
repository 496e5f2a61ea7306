// Stand-ins for the engine's UI (UnityEngine.UI, UnityEngine.Events, Sprite): the values that a
// window sets (texts, colours, fills, slider values, interactable flags) are kept; nothing is
// drawn. A button's clicks are the client's (see ALUGUICommon).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture texture;
        public Rect rect;
        public Rect textureRect;
        public Vector2 textureRectOffset;
    }

    public class Material : Object
    {
        public void SetFloat(string _name, float _value) { }
        public void SetFloat(int _nameId, float _value) { }
        public void SetVector(int _nameId, Vector4 _value) { }
        public void SetTexture(string _name, Texture _value) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 _arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> _m_listeners = new List<UnityAction>();

        public void AddListener(UnityAction _call) { _m_listeners.Add(_call); }
        public void RemoveListener(UnityAction _call) { _m_listeners.Remove(_call); }
        public void RemoveAllListeners() { _m_listeners.Clear(); }
        public void Invoke() { foreach (UnityAction call in _m_listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _m_listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> _call) { _m_listeners.Add(_call); }
        public void RemoveListener(UnityAction<T0> _call) { _m_listeners.Remove(_call); }
        public void RemoveAllListeners() { _m_listeners.Clear(); }
        public void Invoke(T0 _arg0) { foreach (UnityAction<T0> call in _m_listeners.ToArray()) call(_arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;
        public bool raycastTarget = true;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : Events.UnityEvent<float>
        {
        }

        public float minValue;
        public float maxValue = 1;
        public float value;
        public bool wholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public float verticalNormalizedPosition;
        public float horizontalNormalizedPosition;

        public virtual void OnBeginDrag(EventSystems.PointerEventData _data) { }
        public virtual void OnDrag(EventSystems.PointerEventData _data) { }
        public virtual void OnEndDrag(EventSystems.PointerEventData _data) { }
    }

    public class LayoutGroup : MonoBehaviour
    {
        public RectOffset padding = new RectOffset();
        public TextAnchor childAlignment;
    }

    public class HorizontalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize;
        public Vector2 spacing;
    }
}
