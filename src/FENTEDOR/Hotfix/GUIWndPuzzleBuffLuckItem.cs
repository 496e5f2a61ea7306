/*
 * Entry shown by GUIWndPuzzleBuffLuck for one puzzle pool entry. setInfo stores the entry and its
 * cost item, and setIsSelect and setIsNotSelect store the two flags; each of these calls _refresh
 * to redraw the common item and switch goSelectShow and goNotSelectShow. A click on btnSelect only
 * forwards the item to OnClickItem, and the parent decides whether the selection changes.
 */
using System;
using ALPackage;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GUIWndPuzzleBuffLuckItem : NPGGUISubWndCustom
    {
        #region 成员变量

        public GGUIMonoCommonItem goCommonItem;
        
        public GameObject btnSelect;

        public GameObject goItem;
        
        public GameObject[] goNotSelectShow;
        
        public GameObject[] goSelectShow;

        private CommonCostItem _m_commonCostItem;
        
        private PuzzleItemPoolRefObj _m_puzzleItemPoolRefObj;
        
        private GGUIWndCommonItem _m_wItemWnd;

        /// <summary>
        /// Single-listener callback. The parent clears and re-subscribes it on each show, and
        /// _onDiscard nulls it so the item keeps no reference to the parent.
        /// </summary>
        private Action<GUIWndPuzzleBuffLuckItem> _m_onClickItem;

        private bool _m_isSelect;

        /// <summary>
        /// Set by the parent on unselected items once its limit is reached; the parent then ignores
        /// this item's clicks.
        /// </summary>
        private bool _m_isNotSelect;

        public Action<GUIWndPuzzleBuffLuckItem> OnClickItem
        {
            get { return _m_onClickItem; }
            set { _m_onClickItem = value; }
        }

        /// <summary>
        /// Assigning IsSelect or IsNotSelect directly changes the flag without a redraw, while
        /// setIsSelect and setIsNotSelect also call _refresh.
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
        
        #endregion

        #region 框架函数
        
        public GUIWndPuzzleBuffLuckItem(FENTEDOR.CustomUI.GUIMonoSkin _wnd) : base(_wnd)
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

            // Cleared so a freshly built item has no listener until the parent subscribes.
            _m_onClickItem = null;
            
            MGUtil.combineBtnClick(btnSelect, _onClickSelect);
            
            if (null != goCommonItem)
            {
                _m_wItemWnd = new GGUIWndCommonItem(goCommonItem);
            }
        }
        
        #endregion

        #region 其他方法

        private void _onClickSelect(GameObject _go)
        {
            if (_m_onClickItem != null)
            {
                _m_onClickItem(this);
            }
        }

        /// <summary>
        /// Nothing is drawn until setInfo has supplied a cost item, so flags set earlier only show
        /// at the next redraw after that.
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

        public void setInfo(PuzzleItemPoolRefObj _puzzleItem)
        {
            // A null entry is ignored, and the previous entry, cost item and pool id stay in
            // place.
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
        /// Returns the stored pool entry id cast to int, or 0 when no entry has been set.
        /// </summary>
        public int getPoolId()
        {
            if (_m_puzzleItemPoolRefObj == null)
            {
                return 0;
            }

            return (int)_m_puzzleItemPoolRefObj.id;
        }
        #endregion
    }
}
