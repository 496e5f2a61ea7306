/*
 * One selectable option cell in the map-finish reward window. It shows a cost item through a
 * common item display, keeps a selected flag, and passes clicks on its select button to the
 * `OnClickItem` callback that the owning window sets. `setInfo`, `setIsSelect` and
 * `setIsNotSelect` each store their value and then re-render. The constructor calls `initWnd`, so
 * bindings exist as soon as the cell is created.
 */
using ALPackage;
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndPuzzleMapDoneRewardItem : NPGGUISubWndCustom
    {
        public GGUIMonoCommonItem
            goCommonItem; //普通底框

        public GameObject btnSelect; //选中按钮
        public GameObject goItem; //物品展示 不选中时

        public GameObject[] goNotSelectShow; //不选中显示
        public GameObject[] goSelectShow; //选中显示
        private CommonCostItem _m_commonCostItem; //道具

        private GGUIWndCommonItem _m_wItemWnd; //！道具wnd

        private System.Action<GUIWndPuzzleMapDoneRewardItem> _m_onClickItem; //！点击ITEM

        private bool _m_isSelect; //是否选中

        private bool _m_isNotSelect; //是否不选中

        public System.Action<GUIWndPuzzleMapDoneRewardItem> OnClickItem
        {
            get { return _m_onClickItem; }
            set { _m_onClickItem = value; }
        }

        /// <summary>
        /// Setting `IsSelect` directly stores the flag without re-rendering. Use `setIsSelect` to
        /// update the visuals as well.
        /// </summary>
        public bool IsSelect
        {
            get { return _m_isSelect; }
            set { _m_isSelect = value; }
        }

        public bool IsNotSelect
        {
            get { return _m_isNotSelect; }
            set { _m_isNotSelect = value; }
        }

        public GUIWndPuzzleMapDoneRewardItem(GUIMonoSkin _wnd)
            : base(_wnd)
        {
            this.initWnd();
        }

        /// <summary>
        /// Re-renders whatever item and selection were stored while the cell was hidden.
        /// </summary>
        protected override void _onShowWnd()
        {
            _refresh();
        }

        protected override void _onHideWnd()
        { }

        protected override void _onReset()
        {
            if (_m_wItemWnd != null)
                _m_wItemWnd.resetWnd();
        }

        /// <summary>
        /// The callback is cleared together with the item display, so a discarded cell keeps no
        /// reference to its owner's handler.
        /// </summary>
        protected override void _onDiscard()
        {
            if (_m_wItemWnd != null)
                _m_wItemWnd.discard();
            _m_wItemWnd = null;

            _m_onClickItem = null;
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            goCommonItem = wnd.GetSingleProperty("goCommonItem") as GGUIMonoCommonItem;
            btnSelect = wnd.GetSingleProperty("btnSelect") as GameObject;
            goItem = wnd.GetSingleProperty("goItem") as GameObject;
            goNotSelectShow = wnd.GetMultipleProperty("goNotSelectShow", typeof(GameObject)) as GameObject[];
            goSelectShow = wnd.GetMultipleProperty("goSelectShow", typeof(GameObject)) as GameObject[];
            _m_onClickItem = null;

            // The button is bound once here. The owner replaces `OnClickItem` on each reuse
            // instead of binding again.
            MGUtil.combineBtnClick(btnSelect, _onClickSelect);

            if (null != goCommonItem)
            {
                _m_wItemWnd = new GGUIWndCommonItem(goCommonItem);
            }
        }

        //点击选择
        private void _onClickSelect(GameObject _go)
        {
            // The cell passes itself to the callback, so the owner can tell which cell in its list
            // was clicked.
            if (_m_onClickItem != null)
            {
                _m_onClickItem(this);
            }
        }
        //刷新
        private void _refresh()
        {
            // Until a non-null item has been set, rendering does nothing. A `setIsSelect` call
            // made before `setInfo` only updates its visuals at the next render after an item is
            // set.
            if (_m_commonCostItem == null)
            {
                return;
            }
            if (_m_wItemWnd != null)
            {
                _m_wItemWnd.showWnd();
                _m_wItemWnd.setItemInfo(_m_commonCostItem);
            }

            // Only `goSelectShow` follows the selected flag here.
            ALUGUICommon.setGameObjEnable(goSelectShow, _m_isSelect); //选中表现
        }

        public void setInfo(CommonCostItem _commonCostItem)
        {
            // A null item is ignored, and the previously stored item stays on display.
            if (_commonCostItem == null)
            {
                return;
            }
            _m_commonCostItem = _commonCostItem;
            _refresh();
        }

        public void setIsSelect(bool _setIsSelect)
        {
            _m_isSelect = _setIsSelect;
            _refresh();
        }

        public void setIsNotSelect(bool _setIsNotSelect)
        {
            _m_isNotSelect = _setIsNotSelect;
            _refresh();
        }
    }
}
