/*
 * A single toggleable row of the exclude buff picker, showing one pool entry's cost item through a
 * GGUIWndCommonItem. It turns goSelectShow and goNotSelectShow on or off from its selected and
 * locked flags. The parent window supplies the entry through setInfo, changes the flags through
 * setIsSelect and setIsNotSelect, and receives clicks via OnClickItem, which btnSelect calls with
 * this row. Showing the row and every setter end in _refresh.
 */
using System;
using FENTEDOR.CustomUI;
using UnityEngine;
using ALPackage;
using FENTEDOR;

namespace FENTEDOR.Hotfix
{
    public class GUIWndCrystalPuzzleBuffSelectItem : NPGGUISubWndCustom
    {
        public GGUIMonoCommonItem goCommonItem;
        public GameObject btnSelect;
        public GameObject goItem;
        public GameObject[] goNotSelectShow;
        public GameObject[] goSelectShow;
        private CommonCostItem _m_commonCostItem;
        private CrystalPuzzleItemPoolRefObj _m_puzzleItemPoolRefObj;
        private GGUIWndCommonItem _m_wItemWnd;
        private Action<GUIWndCrystalPuzzleBuffSelectItem> _m_onClickItem;
        private bool _m_isSelect;
        private bool _m_isNotSelect;

        public Action<GUIWndCrystalPuzzleBuffSelectItem> OnClickItem
        {
            get
            {
                return _m_onClickItem;
            }

            set
            {
                _m_onClickItem = value;
            }
        }

        /// <summary>
        /// The IsSelect and IsNotSelect setters only store the flag and leave the display unchanged
        /// until the next _refresh; setIsSelect and setIsNotSelect redraw at once.
        /// </summary>
        public bool IsSelect
        {
            get
            {
                return _m_isSelect;
            }

            set
            {
                _m_isSelect = value;
            }
        }

        public bool IsNotSelect
        {
            get
            {
                return _m_isNotSelect;
            }

            set
            {
                _m_isNotSelect = value;
            }
        }

        /// <summary>
        /// initWnd runs inside the constructor, so a row is ready as soon as it is constructed.
        /// </summary>
        public GUIWndCrystalPuzzleBuffSelectItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            initWnd();
        }

        protected override void _onShowWnd()
        {
            _refresh();
        }

        protected override void _onHideWnd()
        {

        }

        protected override void _onReset()
        {
            if (_m_wItemWnd != null)
            {
                _m_wItemWnd.resetWnd();
            }
        }

        /// <summary>
        /// The click handler is dropped together with the item window, so the discarded row no
        /// longer calls its parent.
        /// </summary>
        protected override void _onDiscard()
        {
            if (_m_wItemWnd != null)
            {
                _m_wItemWnd.discard();
            }

            _m_wItemWnd = null;

            _m_onClickItem = null;
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            goCommonItem = wnd.GetSingleProperty("goCommonItem") as GGUIMonoCommonItem;
            btnSelect = wnd.GetSingleProperty("btnSelect") as GameObject;
            goItem = wnd.GetSingleProperty("goItem") as GameObject;
            goNotSelectShow = (GameObject[])wnd.GetMultipleProperty("goNotSelectShow", typeof(GameObject));
            goSelectShow = (GameObject[])wnd.GetMultipleProperty("goSelectShow", typeof(GameObject));

            // The row starts without a click handler; the parent window sets one each time it
            // shows the row.
            _m_onClickItem = null;

            MGUtil.combineBtnClick(btnSelect, _onClickSelect, false);

            if (null != goCommonItem)
            {
                _m_wItemWnd = new GGUIWndCommonItem(goCommonItem);
            }
        }

        private void _onClickSelect(GameObject _go)
        {
            if (_m_onClickItem != null)
            {
                _m_onClickItem(this);
            }
        }

        /// <summary>
        /// Exits before drawing while no cost item is known, so flags changed before setInfo take
        /// effect only once setInfo runs.
        /// </summary>
        private void _refresh()
        {
            if (_m_commonCostItem == null)
            {
                return;
            }

            if (_m_wItemWnd != null)
            {
                _m_wItemWnd.showWnd();
                _m_wItemWnd.setItemInfo(_m_commonCostItem, null);
            }

            ALUGUICommon.setGameObjEnable(goSelectShow, _m_isSelect);
            ALUGUICommon.setGameObjEnable(goNotSelectShow, _m_isNotSelect);
        }

        public void setInfo(CrystalPuzzleItemPoolRefObj _puzzleItem)
        {
            // Ignores null and leaves the earlier entry on display.
            if (_puzzleItem == null)
            {
                return;
            }

            _m_puzzleItemPoolRefObj = _puzzleItem;
            _m_commonCostItem = _puzzleItem.item;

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

        /// <summary>
        /// Yields 0 for a row never given an entry; otherwise it yields the entry id narrowed to
        /// int.
        /// </summary>
        public int getPoolId()
        {
            if (_m_puzzleItemPoolRefObj == null)
            {
                return 0;
            }

            return (int) _m_puzzleItemPoolRefObj.id;
        }
    }
}
