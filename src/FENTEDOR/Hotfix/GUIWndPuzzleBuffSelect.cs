/*
 * Lets the player choose exactly select_count entries of the puzzle item pool for the EXCLUDE_ITEM
 * buff, then submits their pool ids through ReqSelectBuffChoices. The factory builds the window.
 * Init binds the skin parts and makes the item cache once, and each show fills the list from the
 * pool with selections restored from the saved buff info. Item clicks route to _onClickWnd, which
 * toggles and calls _refresh; _refresh blocks all unselected items while the count is at or above
 * the limit. Hide and discard hand the items back to the cache.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ALPackage;
using Hotfix;
using HotfixEnum = Hotfix.HotfixEnum;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Builds a GUIWndPuzzleBuffSelect from the given asset path, object name and layer through
    /// ICustomWndFactory.
    /// </summary>
    public class GUIWndPuzzleBuffSelect_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath,string _objName,EALUIWndLayer _layer)
        {
            return new GUIWndPuzzleBuffSelect(_assetPath, _objName, _layer);
        }
    }
    
    public class GUIWndPuzzleBuffSelect : NPGGUIWndCustom
    {
        #region 成员变量

        public RectTransform itemParent;

        public FENTEDOR.CustomUI.GUIMonoSkin prefabBuffSelectItem;

        public GameObject btnSure;

        public TextEx desc;

        public Image imgBtn;

        public TextEx txtCount;

        private GUIPuzzleBuffSelectItemWndCache _m_cacheItem;

        /// <summary>
        /// Items popped for the current show, in pool-list order; both the selection count and the
        /// submitted id list come only from this list.
        /// </summary>
        private List<GUIWndPuzzleBuffSelectItem> _m_PuzzleBuffSelectItemList;

        #endregion

        #region 框架函数

        public GUIWndPuzzleBuffSelect(string _monoAssetPath, string _monoObjName,
            EALUIWndLayer _layer = EALUIWndLayer.UI_LAYER_POPUP) : base(
            _monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            // If the EXCLUDE_ITEM buff info is missing, the list stays empty and no refresh
            // happens.
            PuzzleBuffInfo buffInfo = ModelUtil.puzzleComponent.GetBuffInfo(HotfixEnum.EPuzzleBuffType.EXCLUDE_ITEM);
            if (buffInfo == null)
            {
                return;
            }

            // Parsed from the parameter's ToString, so a boxed true or the text "true" sets it,
            // and any other value leaves false. When it is set, saved selections are not restored.
            bool isReset = false;
            if (_customParam != null)
            {
                bool.TryParse(_customParam.ToString(), out isReset);
            }

            var poolList = HotfixRefdataCoreMgr.instance.puzzleItemPoolCore.refList;
            for (int i = 0; i < poolList.Count; i++)
            {
                var item = poolList[i];
                var wItem = _m_cacheItem.popItem();
                _m_PuzzleBuffSelectItemList.Add(wItem);
                // A cached item may carry an old transform, so its position and scale are reset.
                // Sending it to the last sibling lays items out in pool order.
                wItem.rectTransform.SetParent(itemParent);
                wItem.rectTransform.localPosition = Vector3.zero;
                wItem.rectTransform.localScale = Vector3.one;
                GameObject rectObj = wItem.getGameObj();
                if (null != rectObj && null != rectObj.transform)
                {
                    rectObj.transform.SetAsLastSibling();
                }

                wItem.showWnd();
                // The item skips drawing until it has a cost item, so its info must be set before
                // its flags.
                wItem.setInfo(item);
                wItem.setIsSelect(buffInfo.selectedItemList.Contains(item.id) && !isReset);
                wItem.setIsNotSelect(false);
                // Assigning null before subscribing guarantees a single handler on items reused
                // from the cache.
                wItem.OnClickItem = null;
                wItem.OnClickItem += _onClickWnd;
            }

            _refresh();
        }

        protected override void _onHideWndMG()
        {
            // Without clearing, the next show would append a second set of items to this list.
            if (_m_PuzzleBuffSelectItemList != null)
            {
                for (int i = 0; i < _m_PuzzleBuffSelectItemList.Count; i++)
                {
                    _m_cacheItem.pushBackCacheItem(_m_PuzzleBuffSelectItemList[i]);
                }

                _m_PuzzleBuffSelectItemList.Clear();
            }
        }

        protected override void _onReset()
        {
        }

        protected override void _onDiscard()
        {
            // Items are handed back to the cache before the cache itself is discarded and set to
            // null.
            if (_m_PuzzleBuffSelectItemList != null)
            {
                for (int i = 0; i < _m_PuzzleBuffSelectItemList.Count; i++)
                {
                    _m_cacheItem.pushBackCacheItem(_m_PuzzleBuffSelectItemList[i]);
                }

                _m_PuzzleBuffSelectItemList.Clear();
            }

            if (_m_cacheItem != null)
            {
                _m_cacheItem.discard();
            }

            _m_cacheItem = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            itemParent = wnd.GetSingleProperty("itemParent") as RectTransform;
            prefabBuffSelectItem = wnd.GetSingleProperty("prefabBuffSelectItem") as FENTEDOR.CustomUI.GUIMonoSkin;
            btnSure = wnd.GetSingleProperty("btnSure") as GameObject;
            desc = wnd.GetSingleProperty("desc") as TextEx;
            imgBtn = wnd.GetSingleProperty("imgBtn") as Image;
            txtCount = wnd.GetSingleProperty("txtCount") as TextEx;
            
            // Only the first init creates the cache, while the list is rebuilt on every init.
            if (_m_cacheItem == null)
            {
                _m_cacheItem = new GUIPuzzleBuffSelectItemWndCache(3, 100);
                _m_cacheItem.init(prefabBuffSelectItem);
            }
            _m_PuzzleBuffSelectItemList = new List<GUIWndPuzzleBuffSelectItem>();

            MGUtil.combineBtnClick(btnSure, _onClickSelect);
        }

        #endregion

        #region 其他方法

        /// <summary>
        /// Blocked items ignore clicks, so at the limit only selected items can change. Deselecting
        /// one drops the count, and _refresh then unblocks the others.
        /// </summary>
        private void _onClickWnd(GUIWndPuzzleBuffSelectItem _wnd)
        {
            if (_wnd == null)
            {
                return;
            }

            if (_wnd.IsNotSelect)
            {
                return;
            }

            _wnd.setIsSelect(!_wnd.IsSelect);

            _refresh();
        }

        /// <summary>
        /// Example with select_count 2: two selected items show "2/2", imgBtn ungrayed and the rest
        /// blocked. Clearing one shows "1/2", imgBtn grayed and every unselected item unblocked.
        /// Selected items are skipped by the blocking loop, so they never become blocked. With an
        /// empty list nothing is updated.
        /// </summary>
        private void _refresh()
        {
            if (_m_PuzzleBuffSelectItemList == null || _m_PuzzleBuffSelectItemList.Count == 0)
            {
                return;
            }

            ALUGUICommon.setLabelTxt(desc,TextTranslate.instance.getLanguage("#2_puzzle_abandon_buff_tip", HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.select_count));

            int curCount = 0;
            foreach (GUIWndPuzzleBuffSelectItem item in _m_PuzzleBuffSelectItemList)
            {
                if (item.IsSelect)
                {
                    curCount++;
                }
            }
            // 颜色是否置灰
            if (curCount >= HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.select_count)
            {
                GGameCommonInfo.disgrayImage(imgBtn);
            }
            else
            {
                GGameCommonInfo.grayImage(imgBtn);
            }
            // 其他按钮置灰
            foreach (GUIWndPuzzleBuffSelectItem item in _m_PuzzleBuffSelectItemList)
            {
                if (!item.IsSelect)
                {
                    item.setIsNotSelect(curCount >= HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.select_count);
                }
            }

            ALUGUICommon.setLabelTxt(txtCount, curCount + "/" + HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.select_count);
        }

        /// <summary>
        /// Submits only when exactly select_count items are selected. With fewer or more, a
        /// GUIAddSceneCenterTip message naming the required count appears instead.
        /// </summary>
        private void _onClickSelect(GameObject _go)
        {
            List<long> selectIdList = new List<long>();
            foreach (GUIWndPuzzleBuffSelectItem item in _m_PuzzleBuffSelectItemList)
            {
                if (item.IsSelect)
                {
                    selectIdList.Add(item.getPoolId());
                }
            }

            if (selectIdList.Count != HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.select_count)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo(TextTranslate.instance.getLanguage("#1_puzzle_no_select_tip", HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.select_count));
                return;
            }
            
            ModelUtil.puzzleComponent.ReqSelectBuffChoices(HotfixEnum.EPuzzleBuffType.EXCLUDE_ITEM,selectIdList);
            
        }

        #endregion
    }
}
