// Stand-ins for the engine's UI (UnityEngine.UI, Sprite): the values that a window sets (texts,
// colours, slider values, interactable flags) are kept; nothing is drawn. A button's clicks are
// the client's (see ALUGUICommon).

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
        /// <summary>
        /// These bodies are empty and store nothing, unlike Unity's Material, whose set values can
        /// be read back.
        /// </summary>
        public void SetFloat(string _name, float _value) { }
        public void SetFloat(int _nameId, float _value) { }
        public void SetVector(int _nameId, Vector4 _value) { }
        public void SetTexture(string _name, Texture _value) { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
    }

    /// <summary>As the engine's: the value is clamped to [minValue, maxValue] (and rounded when wholeNumbers is set), again whenever these change.</summary>
    public class Slider : Selectable
    {
        private float _m_fMinValue;
        private float _m_fMaxValue = 1;
        private float _m_fValue;
        private bool _m_bWholeNumbers;

        public float minValue { get { return _m_fMinValue; } set { _m_fMinValue = value; this.value = _m_fValue; } }
        public float maxValue { get { return _m_fMaxValue; } set { _m_fMaxValue = value; this.value = _m_fValue; } }
        public bool wholeNumbers { get { return _m_bWholeNumbers; } set { _m_bWholeNumbers = value; this.value = _m_fValue; } }
        public float value
        {
            get { return _m_fValue; }
            // No event is raised here; Unity's Slider invokes onValueChanged when the value
            // changes.
            set { float clamped = Mathf.Clamp(value, _m_fMinValue, _m_fMaxValue); _m_fValue = _m_bWholeNumbers ? Mathf.RoundToInt(clamped) : clamped; }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public float verticalNormalizedPosition;
        public float horizontalNormalizedPosition;

        /// <summary>
        /// Empty here; Unity's ScrollRect moves its content with the drag.
        /// </summary>
        public virtual void OnDrag(EventSystems.PointerEventData _data) { }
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
        public Vector2 spacing;
    }
}
