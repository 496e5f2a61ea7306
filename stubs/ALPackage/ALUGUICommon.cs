// Stand-in for the client's UI helpers (ALPackage.ALUGUICommon, MGUtil): active flags, label
// texts and the other values that a window sets are kept on the blank objects; a click or press
// on a button calls the handlers that the window combined with it (host side: click(go)).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ALPackage
{
    public static class ALUGUICommon
    {
        private static readonly Dictionary<GameObject, List<Action<GameObject>>> _g_dicClick = new Dictionary<GameObject, List<Action<GameObject>>>();
        private static readonly Dictionary<GameObject, List<Action<GameObject>>> _g_dicPress = new Dictionary<GameObject, List<Action<GameObject>>>();
        private static readonly Dictionary<GameObject, List<Action<GameObject, Vector2>>> _g_dicDrag = new Dictionary<GameObject, List<Action<GameObject, Vector2>>>();

        /// <summary>Host side: each label text that a window sets.</summary>
        public static event Action<Text, string> onLabelTxt;

        private static void _add<T>(Dictionary<GameObject, List<T>> _dic, GameObject _go, T _handler)
        {
            if (null == _go || null == _handler)
                return;
            List<T> list;
            if (!_dic.TryGetValue(_go, out list))
                _dic[_go] = list = new List<T>();
            list.Add(_handler);
        }

        private static void _remove<T>(Dictionary<GameObject, List<T>> _dic, GameObject _go, T _handler)
        {
            List<T> list;
            if (null != _go && _dic.TryGetValue(_go, out list))
                list.Remove(_handler);
        }

        private static GameObject _go(object _obj) { return _obj as GameObject ?? (_obj as Component)?.gameObject; }

        public static void combineBtnClick(object _btn, Action<GameObject> _handler) { _add(_g_dicClick, _go(_btn), _handler); }
        public static void uncombineBtnClick(object _btn, Action<GameObject> _handler) { _remove(_g_dicClick, _go(_btn), _handler); }
        public static void combinePointerDown(object _btn, Action<GameObject> _handler) { _add(_g_dicPress, _go(_btn), _handler); }
        /// <summary>The form that takes the press's screen point (a host-side press has none: zero).</summary>
        public static void combinePointerDown(object _btn, Action<Vector2> _handler) { if (null != _handler) _add(_g_dicPress, _go(_btn), (GameObject _g) => _handler(Vector2.zero)); }
        public static void combineBtnPress(object _btn, Action<GameObject> _handler) { _add(_g_dicPress, _go(_btn), _handler); }
        public static void uncombineBtnPress(object _btn, Action<GameObject> _handler) { _remove(_g_dicPress, _go(_btn), _handler); }
        public static void combineDrag(object _btn, Action<GameObject, Vector2> _handler) { _add(_g_dicDrag, _go(_btn), _handler); }
        /// <summary>The form that takes the pointer's event: its position is the drag's point.</summary>
        public static void combineDrag(object _btn, Action<UnityEngine.EventSystems.PointerEventData> _handler) { if (null != _handler) _add(_g_dicDrag, _go(_btn), (GameObject _g, Vector2 _pos) => _handler(new UnityEngine.EventSystems.PointerEventData { position = _pos })); }

        /// <summary>Host side: a click on the object calls its click handlers; false when it has none.</summary>
        public static bool click(GameObject _go)
        {
            List<Action<GameObject>> list;
            if (null == _go || !_g_dicClick.TryGetValue(_go, out list) || list.Count == 0)
                return false;
            foreach (Action<GameObject> handler in list.ToArray())
                handler(_go);
            return true;
        }

        /// <summary>Host side: a press on the object.</summary>
        public static bool press(GameObject _go)
        {
            List<Action<GameObject>> list;
            if (null == _go || !_g_dicPress.TryGetValue(_go, out list) || list.Count == 0)
                return false;
            foreach (Action<GameObject> handler in list.ToArray())
                handler(_go);
            return true;
        }

        /// <summary>Host side: a press at a screen point on the object, then its release.</summary>
        public static bool press(GameObject _go, Vector2 _pos)
        {
            List<Action<bool, UnityEngine.EventSystems.PointerEventData>> list;
            if (null == _go || !_g_dicPressState.TryGetValue(_go, out list) || list.Count == 0)
                return false;
            foreach (Action<bool, UnityEngine.EventSystems.PointerEventData> handler in list.ToArray())
            {
                handler(true, new UnityEngine.EventSystems.PointerEventData { position = _pos });
                handler(false, new UnityEngine.EventSystems.PointerEventData { position = _pos });
            }
            return true;
        }

        public static void setGameObjEnable(this GameObject _go, bool isSign = true) { _go?.SetActive(isSign); }
        public static void setGameObjEnable(this Component _component, bool isSign = true) { _component?.gameObject.SetActive(isSign); }
        public static void setGameObjEnable(this IEnumerable<GameObject> _gos, bool isSign = true) { if (null != _gos) foreach (GameObject go in _gos) go?.SetActive(isSign); }
        public static void setGameObjDisable(this GameObject _go) { _go?.SetActive(false); }
        public static void setGameObjEnable(this GameObject[] _gos, bool isSign = true) { if (null != _gos) foreach (GameObject go in _gos) go?.SetActive(isSign); }

        public static void setLabelTxt(this Text _label, long _value) { setLabelTxt(_label, _value.ToString()); }

        public static void setLabelTxt(this Text _label, string _text)
        {
            if (null == _label)
                return;
            _label.text = _text ?? "";
            onLabelTxt?.Invoke(_label, _label.text);
        }

        public static void combineBtnClick(this GameObject _go, Action<GameObject> _handler, bool _isForceDotween) { combineBtnClick((object)_go, _handler); }
        public static void uncombineBtnClick(this GameObject _go, Action<GameObject> _handler) { uncombineBtnClick((object)_go, _handler); }

        private static readonly Dictionary<GameObject, List<Action<bool, UnityEngine.EventSystems.PointerEventData>>> _g_dicPressState = new Dictionary<GameObject, List<Action<bool, UnityEngine.EventSystems.PointerEventData>>>();
        public static void combineBtnPress(object _btn, Action<bool, UnityEngine.EventSystems.PointerEventData> _handler) { _add(_g_dicPressState, _go(_btn), _handler); }
        public static void uncombineBtnPress(object _btn, Action<bool, UnityEngine.EventSystems.PointerEventData> _handler) { _remove(_g_dicPressState, _go(_btn), _handler); }

        public static void setButtonEnable(object _btn, bool _enable)
        {
            GameObject go = _go(_btn);
            if (null != go)
                go.GetComponent<Button>().interactable = _enable;
        }

        public static void setSliderScale(object _slider, float _scale)
        {
            GameObject go = _go(_slider);
            if (null != go)
                go.GetComponent<Slider>().value = Mathf.Clamp01(_scale);
        }

        public static void setUIObjColor(Graphic _graphic, Color _color) { if (null != _graphic) _graphic.color = _color; }
        public static void setUIObjScale(Transform _trans, Vector2 _scale) { if (null != _trans) _trans.localScale = new Vector3(_scale.x, _scale.y, 1); }
        public static void setUIObjScale(object _obj, float _scale) { GameObject go = _go(_obj); if (null != go) go.transform.localScale = new Vector3(_scale, _scale, 1); }
        public static void setUIPos(Transform _trans, Vector3 _pos) { if (null != _trans) _trans.localPosition = _pos; }
        public static void setUIObjSize(RectTransform _rect, Vector2 _size) { if (null != _rect) _rect.sizeDelta = _size; }

        public static void setLocalRotation(this Component _component, Vector3 _euler) { _component.transform.localEulerAngles = _euler; }
    }
}

public static partial class MGUtil
{
    public static void combineBtnClick(object _btn, Action<GameObject> _handler, bool isForceDotween = false) { ALPackage.ALUGUICommon.combineBtnClick(_btn, _handler); }
}
