// Stand-ins for the client's common UI controls (FENTEDOR.CustomUI), kept as plain data that a
// window sets and the host side reads back; nothing is drawn.
// - Mono skins (GGUIMono*): blank skins; the art's numbers come from skin-values.txt.
// - Engine-side widgets (ImageMatGray, MGScrollRect): an Image and a ScrollRect; a drag moves nothing.
// - ItemShowData: an item and its count range as a window shows it.
// - Sprite and texture holders (_ANPGGuiWndBasicSprite, GuiWndSprite, GGuiWndTexture): keep the
//   index set and put a blank sprite or texture of that name on the image.
// - Controls on a skin (GGUIWnd*): keep what the window sets; a number or text shown goes on a
//   label of the skin; a tab calls its click handler when the host clicks its skin.
// - Caches (GGUIWndCommonItemCache, GCommonNumTipWndCache): copies of a template skin, reused.
using System;
using System.Collections.Generic;
using ALPackage;
using CommonEnum;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FENTEDOR.CustomUI
{
    #region mono skins

    public class GGUIMonoCommonItem : GUIMonoSkin { }
    public class GGUIMonoCommonTab : GUIMonoSkin { }
    public class GGUIMonoCommonBodyTdShow : GUIMonoSkin { }
    public class GGUIMonoPlayerIcon : GUIMonoSkin { }
    public class GGUIMonoScrolTextInfo : GUIMonoSkin { }
    public class GGUIMonoNumSlider : GUIMonoSkin { }
    public class GGUIMonoHeroDrawCardReportListScroll : GUIMonoSkin { }
    public class GGUIMonoCommonItemGrid : GUIMonoSkin { }

    public class GGUIMonoCommonNumTip : GUIMonoSkin
    {
        /// <summary>Seconds a tip stays up (art; 0 unless skin-values.txt gives "disableTime").</summary>
        public float disableTime { get { return GetSingleFloatProperty("disableTime"); } }
    }

    #endregion

    #region engine-side widgets

    /// <summary>An image that the art can grey out.</summary>
    public class ImageMatGray : Image { }

    /// <summary>A scroll rect whose viewport and content are blank children, as the art has them.</summary>
    public class MGScrollRect : ScrollRect
    {
        private RectTransform _m_viewport;

        public RectTransform viewport
        {
            get
            {
                if (null == _m_viewport)
                    _m_viewport = (RectTransform)GUIMonoSkin.makeBlank(transform, "Viewport", typeof(RectTransform));
                return _m_viewport;
            }
            set { _m_viewport = value; }
        }

        public new RectTransform content
        {
            get
            {
                if (null == base.content)
                    base.content = (RectTransform)GUIMonoSkin.makeBlank(viewport, "Content", typeof(RectTransform));
                return base.content;
            }
            set { base.content = value; }
        }
    }

    #endregion

    #region item data

    /// <summary>An item and the range of its count, as a window shows it.</summary>
    public class ItemShowData
    {
        public class CountRange
        {
            public long min;
            public long max;

            public CountRange(long _min, long _max)
            {
                min = _min;
                max = _max;
            }

            public bool inRange(long _count) { return _count >= min && _count <= max; }

            public override string ToString() { return min == max ? min.ToString() : min + "~" + max; }
        }

        public CommonItem item;
        public CountRange countRange;

        public ItemShowData(EItemType _itemType, long _subId, long _count)
        {
            item = new CommonItem { itemType = _itemType, itemId = _subId };
            countRange = new CountRange(_count, _count);
        }

        public override string ToString() { return item + "x" + countRange; }
    }

    #endregion

    #region sprite and texture holders

    /// <summary>The base of the sprite holders.</summary>
    public abstract class _ANPGGuiWndBasicSprite
    {
        public abstract void discardTexture();
    }

    /// <summary>An image whose sprite is set by index: the image gets a blank sprite of that name.</summary>
    public class GuiWndSprite : _ANPGGuiWndBasicSprite
    {
        public Image image { get; private set; }
        /// <summary>The sprite last set, or null.</summary>
        public GSpriteIndex spriteIndex { get; private set; }

        public GuiWndSprite(Image _image)
        {
            image = _image;
        }

        public void setTexture(GSpriteIndex _spriteIndex)
        {
            spriteIndex = _spriteIndex;
            if (null != image)
                image.sprite = null == _spriteIndex ? null : new Sprite { name = _spriteIndex.spriteName ?? "" };
        }

        public override void discardTexture()
        {
            spriteIndex = null;
            if (null != image)
                image.sprite = null;
        }

        public void showWnd() { image?.gameObject.SetActive(true); }
        public void hideWnd() { image?.gameObject.SetActive(false); }
        public void discard() { discardTexture(); }
    }

    /// <summary>
    /// A raw image (a GUIMonoRawImage too) whose texture is set by index: the image gets a blank
    /// texture of that name.
    /// </summary>
    public class GGuiWndTexture
    {
        public RawImage image { get; private set; }
        /// <summary>The texture last set, or null.</summary>
        public GTextureIndex textureIndex { get; private set; }

        public GGuiWndTexture(RawImage _image)
        {
            image = _image;
        }

        public void setTexture(GTextureIndex _textureIndex)
        {
            textureIndex = _textureIndex;
            if (null != image)
                image.texture = null == _textureIndex ? null : new Texture { name = _textureIndex.textureName ?? "" };
        }

        public void discardTexture()
        {
            textureIndex = null;
            if (null != image)
                image.texture = null;
        }

        public void showWnd() { image?.gameObject.SetActive(true); }
        public void hideWnd() { image?.gameObject.SetActive(false); }
        public void discard() { discardTexture(); }
    }

    #endregion

    #region controls

    internal static class GGUIControlUtil
    {
        /// <summary>The skin's child of that name with a component of type T, made blank on first use.</summary>
        internal static T child<T>(GUIMonoSkin _skin, string _name) where T : Component
        {
            if (null == _skin)
                return null;
            Transform found = _skin.transform.Find(_name);
            if (null != found)
                return found.gameObject.GetComponent<T>();
            return (T)GUIMonoSkin.makeBlank(_skin.transform, _name, typeof(T));
        }

        /// <summary>Shows a text on the skin's label of that name (the host hears it through ALUGUICommon.onLabelTxt).</summary>
        internal static void setLabel(GUIMonoSkin _skin, string _name, string _text)
        {
            if (null != _skin)
                ALUGUICommon.setLabelTxt(child<Text>(_skin, _name), _text);
        }
    }

    /// <summary>
    /// An item: icon, count and quality frame. It keeps the item it was given; the count goes on the
    /// skin's label "txtNum" (empty for a count of 0 or less), the icon on its image "imgIcon".
    /// </summary>
    public class GGUIWndCommonItem : NPGGUISubWndCustom
    {
        private Action<GameObject> _m_dOnClick;

        public EItemType itemType { get; private set; }
        public long subId { get; private set; }
        public long count { get; private set; }
        public long quality { get; private set; }
        /// <summary>The number text shown.</summary>
        public string numText { get; private set; } = "";
        public bool isGray { get; private set; }
        public bool isHighlight { get; private set; }

        public GGUIWndCommonItem(GGUIMonoCommonItem _wnd) : base(_wnd)
        {
            if (null != _wnd)
                ALUGUICommon.combineBtnClick(_wnd.gameObject, _onClickItem);
        }

        private void _onClickItem(GameObject _go) { _m_dOnClick?.Invoke(_go); }

        /// <summary>The item, its count, and the handler for a click on it (none when null).</summary>
        public void setItemInfo(EItemType _itemType, long _subId, long _count = 0, Action<GameObject> _onClick = null)
        {
            _setItem(_itemType, _subId, _count, _onClick);
            setNumShow(_count > 0 ? _count.ToString() : "");
        }

        /// <summary>The item with a number text of the window's own and its quality.</summary>
        public void setItemInfo(EItemType _itemType, long _subId, string _numText, long _quality)
        {
            _setItem(_itemType, _subId, 0, null);
            quality = _quality;
            setNumShow(_numText);
        }

        public void setItemInfo(CommonItemData _data, Action<GameObject> _onClick = null)
        {
            if (null == _data)
                return;
            setItemInfo(_data.itemType, _data.subId, _data.count, _onClick);
        }

        public void setItemInfo(CommonCostItem _costItem, Action<GameObject> _onClick = null)
        {
            if (null == _costItem || null == _costItem.item)
                return;
            setItemInfo(_costItem.item.itemType, _costItem.item.itemId, _costItem.count, _onClick);
        }

        public void setItemInfo(Common.Common_ItemInfo _info, Action<GameObject> _onClick = null)
        {
            if (null == _info)
                return;
            setItemInfo((EItemType)_info.getItemType(), _info.getSubId(), _info.getCount(), _onClick);
        }

        /// <summary>The item with its count range: one number, or both ends as "#1_range_count" shows them.</summary>
        public void setItemInfo(ItemShowData _data)
        {
            if (null == _data || null == _data.item)
                return;
            CommonItem item = _data.item;
            ItemShowData.CountRange range = _data.countRange;
            _setItem(item.itemType, item.itemId, null == range ? 0 : range.min, null);
            if (null == range)
                setNumShow("");
            else if (range.min == range.max)
                setNumShow(range.min > 0 ? range.min.ToString() : "");
            else
                setNumShow(TextTranslate.instance.getLanguage("#1_range_count", range.min, range.max));
        }

        private void _setItem(EItemType _itemType, long _subId, long _count, Action<GameObject> _onClick)
        {
            itemType = _itemType;
            subId = _subId;
            count = _count;
            quality = 0;
            _m_dOnClick = _onClick;
            if (null != wnd)
                GGUIControlUtil.child<Image>(wnd, "imgIcon").sprite = new Sprite { name = NPGCommon.getItemIcon(new CommonItem { itemType = _itemType, itemId = _subId }).spriteName };
        }

        public void setNumShow(string _numText)
        {
            numText = _numText ?? "";
            GGUIControlUtil.setLabel(wnd, "txtNum", numText);
        }

        public void setGray(bool _isGray) { isGray = _isGray; }
        public void setHighlight(bool _isHighlight) { isHighlight = _isHighlight; }

        /// <summary>Empties the item: no item, no number, no click handler.</summary>
        public void resetGridItem()
        {
            _setItem(EItemType.EIT_Nothing, 0, 0, null);
            if (null != wnd)
                GGUIControlUtil.child<Image>(wnd, "imgIcon").sprite = null;
            setNumShow("");
            isGray = false;
            isHighlight = false;
        }


        protected override void _onDiscard()
        {
            if (null != wnd)
                ALUGUICommon.uncombineBtnClick(wnd.gameObject, _onClickItem);
            _m_dOnClick = null;
        }
    }

    /// <summary>A tab: keeps whether it is on; a click on its skin calls onClickTab with the tab (the window sets the state).</summary>
    public class GGUIWndCommonTab : NPGGUISubWndCustom
    {
        public Action<GGUIWndCommonTab> onClickTab;

        public bool isOn { get; private set; }

        public GGUIWndCommonTab(GGUIMonoCommonTab _wnd) : base(_wnd)
        {
            if (null != _wnd)
                ALUGUICommon.combineBtnClick(_wnd.gameObject, _onClick);
        }

        private void _onClick(GameObject _go) { onClickTab?.Invoke(this); }

        /// <summary>_playAnim is visual only.</summary>
        public void setSelected(bool _isOn, bool _playAnim = true) { isOn = _isOn; }


        protected override void _onDiscard()
        {
            if (null != wnd)
                ALUGUICommon.uncombineBtnClick(wnd.gameObject, _onClick);
            onClickTab = null;
        }
    }

    /// <summary>A toggle on a tab skin: keeps whether it is on (windows flip it from a button of their own).</summary>
    public class GGUIWndCommonToggle : NPGGUISubWndCustom
    {
        public bool isOn { get; private set; }

        public GGUIWndCommonToggle(GGUIMonoCommonTab _wnd) : base(_wnd) { }

        /// <summary>_playAnim is visual only.</summary>
        public void setSelected(bool _isOn, bool _playAnim = true) { isOn = _isOn; }
    }

    /// <summary>A 3D body on a background (art): keeps the model and background shown; its camera is a blank one.</summary>
    public class GGUIWndCommonBodyTdShow : NPGGUISubWndCustom
    {
        private Camera _m_camera;

        public GActorIndex tdShow { get; private set; }
        public object bgPrefab { get; private set; }

        public GGUIWndCommonBodyTdShow(GGUIMonoCommonBodyTdShow _wnd) : base(_wnd) { }

        /// <summary>Shows the model on the background; the other options are visual only.</summary>
        public void showWnd(GActorIndex _tdShow, object _bgPrefab = null, object _option0 = null, object _option1 = null,
            object _option2 = null, object _option3 = null, bool _optionFlag = false)
        {
            tdShow = _tdShow;
            bgPrefab = _bgPrefab;
            showWnd();
        }

        /// <summary>The camera that films the model: a blank camera under the skin.</summary>
        public Camera getCamera()
        {
            if (null == _m_camera && null != wnd)
                _m_camera = GGUIControlUtil.child<Camera>(wnd, "bodyCamera");
            return _m_camera;
        }
    }

    /// <summary>A player's head: keeps the icon, frame, VIP level and id it was given.</summary>
    public class GGUIWndPlayerIcon : NPGGUISubWndCustom
    {
        public long icon { get; private set; }
        public long iconBak { get; private set; }
        public long vipLvl { get; private set; }
        public long cid { get; private set; }
        public bool flag { get; private set; }

        public GGUIWndPlayerIcon(GGUIMonoPlayerIcon _wnd) : base(_wnd) { }

        public void setPlayerInfo(long _icon, long _iconBak, long _vipLvl, long _cid, bool _flag)
        {
            icon = _icon;
            iconBak = _iconBak;
            vipLvl = _vipLvl;
            cid = _cid;
            flag = _flag;
        }
    }

    /// <summary>A scrolling text line: the text goes on the skin's label "txtInfo".</summary>
    public class GGUIWndScrolTextInfo : NPGGUISubWndCustom
    {
        public string text { get; private set; } = "";

        public GGUIWndScrolTextInfo(GGUIMonoScrolTextInfo _wnd) : base(_wnd) { }

        public void setShowData(string _text)
        {
            text = _text ?? "";
            GGUIControlUtil.setLabel(wnd, "txtInfo", text);
        }
    }

    /// <summary>A number slider: the window sets its start, range and step and reads the number chosen.</summary>
    public class GGUIWndNumSlider : NPGGUISubWndCustom
    {
        public int minNum { get; private set; }
        public int maxNum { get; private set; }
        public int step { get; private set; } = 1;
        public int selectNum { get; private set; }

        public GGUIWndNumSlider(GGUIMonoNumSlider _wnd) : base(_wnd) { }

        public void setSliderData(int _curNum, int _minNum, int _maxNum, int _step)
        {
            minNum = _minNum;
            maxNum = Math.Max(_minNum, _maxNum);
            step = _step;
            slideTo(_curNum);
        }

        /// <summary>Host side: the player moves the slider to a number, kept within the range.</summary>
        public void slideTo(int _num) { selectNum = Math.Min(Math.Max(_num, minNum), maxNum); }
    }

    /// <summary>A list of report lines: keeps the lines shown.</summary>
    public class GGUIWndHeroDrawCardReportListScroll : NPGGUISubWndCustom
    {
        public List<string> lines { get; } = new List<string>();

        public GGUIWndHeroDrawCardReportListScroll(GGUIMonoHeroDrawCardReportListScroll _wnd) : base(_wnd) { }

        public void setShowData(List<string> _lines)
        {
            lines.Clear();
            if (null != _lines)
                lines.AddRange(_lines);
        }
    }

    /// <summary>A grid of items: keeps the items shown.</summary>
    public class GGUIWndCommonItemGrid : NPGGUISubWndCustom
    {
        public List<CommonCostItem> items { get; } = new List<CommonCostItem>();

        public GGUIWndCommonItemGrid(GGUIMonoCommonItemGrid _wnd) : base(_wnd) { }

        public void showItemList(List<CommonCostItem> _items)
        {
            items.Clear();
            if (null != _items)
                items.AddRange(_items);
        }
    }

    /// <summary>A floating number tip: the text goes on the skin's label "txtTip"; the screen point is kept.</summary>
    public class GGUIWndCommonNumTip : NPGGUISubWndCustom
    {
        public new GGUIMonoCommonNumTip wnd { get { return (GGUIMonoCommonNumTip)base.wnd; } }
        public new GameObject go { get { return base.wnd?.gameObject; } }

        public string tipText { get; private set; } = "";
        public Vector3 screenPos { get; private set; }

        public GGUIWndCommonNumTip(GGUIMonoCommonNumTip _wnd) : base(_wnd) { }

        public void setTip(string _tipText, Vector3 _screenPos)
        {
            tipText = _tipText ?? "";
            screenPos = _screenPos;
            GGUIControlUtil.setLabel(base.wnd, "txtTip", tipText);
        }
    }

    #endregion

    #region caches

    /// <summary>
    /// Item controls on copies of one template skin: popItem hands out a free one (or a new copy
    /// under the template's parent); pushBackCacheItem hides it and keeps up to _maxCount for reuse.
    /// </summary>
    public class GGUIWndCommonItemCache
    {
        private readonly int _m_iMaxCount;
        private readonly List<GGUIWndCommonItem> _m_lFree = new List<GGUIWndCommonItem>();
        private GGUIMonoCommonItem _m_prefab;

        public GGUIWndCommonItemCache(int _initCount, int _maxCount)
        {
            _m_iMaxCount = _maxCount;
        }

        public void init(GGUIMonoCommonItem _prefab) { _m_prefab = _prefab; }

        /// <summary>Null before init.</summary>
        public GGUIWndCommonItem popItem()
        {
            if (_m_lFree.Count > 0)
            {
                GGUIWndCommonItem item = _m_lFree[_m_lFree.Count - 1];
                _m_lFree.RemoveAt(_m_lFree.Count - 1);
                return item;
            }
            if (null == _m_prefab)
                return null;
            GGUIMonoCommonItem skin = UnityEngine.Object.Instantiate(_m_prefab, _m_prefab.transform.parent);
            return new GGUIWndCommonItem(skin);
        }

        public void pushBackCacheItem(GGUIWndCommonItem _item)
        {
            if (null == _item || _m_lFree.Contains(_item))
                return;
            _item.hideWnd();
            if (_m_lFree.Count < _m_iMaxCount)
            {
                _m_lFree.Add(_item);
                return;
            }
            _item.discard();
            UnityEngine.Object.Destroy(_item.gameObject);
        }

        public void discard()
        {
            foreach (GGUIWndCommonItem item in _m_lFree)
            {
                item.discard();
                UnityEngine.Object.Destroy(item.gameObject);
            }
            _m_lFree.Clear();
            _m_prefab = null;
        }
    }

    /// <summary>
    /// Number tips on copies of one template skin, under one parent: popItem hands out a free one
    /// (or a new copy); a tip pushed back is hidden, put back under the parent and kept up to
    /// _maxCount for reuse.
    /// </summary>
    public class GCommonNumTipWndCache
    {
        private readonly RectTransform _m_parent;
        private readonly int _m_iMaxCount;
        private readonly List<GGUIWndCommonNumTip> _m_lFree = new List<GGUIWndCommonNumTip>();
        private readonly List<GGUIWndCommonNumTip> _m_lUsed = new List<GGUIWndCommonNumTip>();
        private GGUIMonoCommonNumTip _m_prefab;

        public GCommonNumTipWndCache(RectTransform _parent, int _initCount, int _maxCount)
        {
            _m_parent = _parent;
            _m_iMaxCount = _maxCount;
        }

        public void init(GGUIMonoCommonNumTip _prefab) { _m_prefab = _prefab; }

        /// <summary>Null before init.</summary>
        public GGUIWndCommonNumTip popItem()
        {
            GGUIWndCommonNumTip tip;
            if (_m_lFree.Count > 0)
            {
                tip = _m_lFree[_m_lFree.Count - 1];
                _m_lFree.RemoveAt(_m_lFree.Count - 1);
            }
            else if (null != _m_prefab)
            {
                tip = new GGUIWndCommonNumTip(UnityEngine.Object.Instantiate(_m_prefab, _m_parent));
            }
            else
            {
                return null;
            }
            _m_lUsed.Add(tip);
            return tip;
        }

        public void pushBackCacheItem(GGUIWndCommonNumTip _tip)
        {
            if (null == _tip || _m_lFree.Contains(_tip))
                return;
            _m_lUsed.Remove(_tip);
            _tip.hideWnd();
            if (_m_lFree.Count < _m_iMaxCount)
            {
                _tip.transform?.SetParent(_m_parent, false);
                _m_lFree.Add(_tip);
                return;
            }
            _tip.discard();
            UnityEngine.Object.Destroy(_tip.go);
        }

        /// <summary>Every tip handed out comes back.</summary>
        public void pushAllBackItem()
        {
            foreach (GGUIWndCommonNumTip tip in _m_lUsed.ToArray())
                pushBackCacheItem(tip);
        }

        public void discard()
        {
            foreach (GGUIWndCommonNumTip tip in _m_lUsed.ToArray())
                pushBackCacheItem(tip);
            foreach (GGUIWndCommonNumTip tip in _m_lFree)
            {
                tip.discard();
                UnityEngine.Object.Destroy(tip.go);
            }
            _m_lFree.Clear();
            _m_prefab = null;
        }
    }

    #endregion
}
