/*
 * Lets the player pick exactly luck_count entries of the puzzle item pool for the ADD_WEIGHT buff,
 * then sends their pool ids through ReqSelectBuffChoices. _onWndInitDoneMG binds the skin parts
 * and creates the item cache once. _onShowWnd pops one item per pool entry, seeds its selection
 * from the saved buff info and subscribes _onClickWnd. Each click toggles an item, and _refresh
 * recounts; once the count reaches the limit, _refresh blocks every unselected item. Hiding or
 * discarding returns all items to the cache.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using Hotfix;
using HotfixEnum = Hotfix.HotfixEnum;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndPuzzleBuffLuck : NPGGUIWndCustom
    {
        #region 成员变量

        public RectTransform itemParent;

        public FENTEDOR.CustomUI.GUIMonoSkin prefabBuffLuckItem;

        public GameObject btnSure;

        public TextEx desc;

        public Image imgBtn;

        public TextEx txtCount;

        private GUIPuzzleBuffLockItemWndCache _m_cacheItem;

        /// <summary>
        /// Items popped in the current show, in pool-list order. The selection count and the id
        /// list for the request are read only from here.
        /// </summary>
        private List<GUIWndPuzzleBuffLuckItem> _m_PuzzleBuffLuckItemList;
        
        #endregion

        #region 框架函数
        
        public GUIWndPuzzleBuffLuck(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.UI_LAYER_POPUP) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }
        
        protected override void _onShowWnd(object _customParam)
        {
            // Without the ADD_WEIGHT buff info, no items are built and _refresh does not run.
            PuzzleBuffInfo buffInfo = ModelUtil.puzzleComponent.GetBuffInfo(HotfixEnum.EPuzzleBuffType.ADD_WEIGHT);
            if (buffInfo == null)
            {
                return;
            }
            
            // The parameter is parsed from its ToString, so a boxed true and the string "true"
            // both work, and anything else leaves false. When it is true, every item starts
            // unselected and the saved selection is ignored.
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
                _m_PuzzleBuffLuckItemList.Add(wItem);
                // Position and scale are reset on the reused item, and moving it to the last
                // sibling keeps the screen order equal to the pool order.
                wItem.rectTransform.SetParent(itemParent);
                wItem.rectTransform.localPosition = Vector3.zero;
                wItem.rectTransform.localScale = Vector3.one;
                GameObject rectObj = wItem.getGameObj();
                if (null != rectObj && null != rectObj.transform)
                {
                    rectObj.transform.SetAsLastSibling();
                }
                
                wItem.showWnd();
                // setInfo comes before setIsSelect because the item draws nothing until it has a
                // cost item.
                wItem.setInfo(item);
                wItem.setIsSelect(buffInfo.selectedItemList.Contains(item.id) && !isReset);
                wItem.setIsNotSelect(false);
                // Clearing first leaves exactly one handler, even if a cached item was subscribed
                // during an earlier show.
                wItem.OnClickItem = null;
                wItem.OnClickItem += _onClickWnd;
            }
            
            _refresh();
        }

        protected override void _onHideWndMG()
        {
            // Emptying the list here keeps the next show from adding a second set of items.
            if (_m_PuzzleBuffLuckItemList != null)
            {
                for (int i = 0; i < _m_PuzzleBuffLuckItemList.Count; i++)
                {
                    _m_cacheItem.pushBackCacheItem(_m_PuzzleBuffLuckItemList[i]);
                }
                _m_PuzzleBuffLuckItemList.Clear();
            }
        }

        protected override void _onReset()
        {
            
        }

        protected override void _onDiscard()
        {
            if (_m_PuzzleBuffLuckItemList != null)
            {
                for (int i = 0; i < _m_PuzzleBuffLuckItemList.Count; i++)
                {
                    _m_cacheItem.pushBackCacheItem(_m_PuzzleBuffLuckItemList[i]);
                }
                _m_PuzzleBuffLuckItemList.Clear();
            }

            // The items go back to the cache first; then the cache itself is discarded and
            // dropped.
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
            prefabBuffLuckItem = wnd.GetSingleProperty("prefabBuffLuckItem") as FENTEDOR.CustomUI.GUIMonoSkin;
            btnSure = wnd.GetSingleProperty("btnSure") as GameObject;
            desc = wnd.GetSingleProperty("desc") as TextEx;
            imgBtn = wnd.GetSingleProperty("imgBtn") as Image;
            txtCount = wnd.GetSingleProperty("txtCount") as TextEx;

            // The cache survives repeated init calls, but the item list is replaced each time.
            if (_m_cacheItem == null)
            {
                _m_cacheItem = new GUIPuzzleBuffLockItemWndCache(3, 100);
                _m_cacheItem.init(prefabBuffLuckItem);
            }
            _m_PuzzleBuffLuckItemList = new List<GUIWndPuzzleBuffLuckItem>();
            
            MGUtil.combineBtnClick(btnSure, _onClickSelect);
        }
        
        #endregion

        #region 其他方法
        
        /// <summary>
        /// Clicks on blocked items are ignored, so at the limit only selected items can toggle.
        /// Turning one off lets _refresh unblock the rest.
        /// </summary>
        private void _onClickWnd(GUIWndPuzzleBuffLuckItem _wnd)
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
        /// Example with luck_count 3: three selected items give "3/3", imgBtn ungrayed and every
        /// other item blocked. Deselecting one gives "2/3", imgBtn grayed and all unselected items
        /// unblocked. Selected items are never blocked here, so they always stay clickable. An
        /// empty list skips every update.
        /// </summary>
        private void _refresh()
        {
            if (_m_PuzzleBuffLuckItemList == null || _m_PuzzleBuffLuckItemList.Count == 0)
            {
                return;
            }
            
            ALUGUICommon.setLabelTxt(desc,TextTranslate.instance.getLanguage("#2_puzzle_blessing_buff_tip", HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.luck_count));

            int curCount = 0;
            foreach (GUIWndPuzzleBuffLuckItem item in _m_PuzzleBuffLuckItemList)
            {
                if (item.IsSelect)
                {
                    curCount++;
                }
            }
            // 颜色是否置灰
            if (curCount >= HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.luck_count)
            {
                GGameCommonInfo.disgrayImage(imgBtn);
            }
            else
            {
                GGameCommonInfo.grayImage(imgBtn);
            }
            // 其他按钮置灰
            foreach (GUIWndPuzzleBuffLuckItem item in _m_PuzzleBuffLuckItemList)
            {
                if (!item.IsSelect)
                {
                    item.setIsNotSelect(curCount >= HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.luck_count);
                }
            }

            ALUGUICommon.setLabelTxt(txtCount, curCount + "/" + HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.luck_count);
        }

        /// <summary>
        /// The request goes out only when the selected count equals luck_count exactly. Otherwise a
        /// GUIAddSceneCenterTip message with the limit is shown and nothing is sent.
        /// </summary>
        private void _onClickSelect(GameObject _go)
        {
            List<long> selectIdList = new List<long>();
            foreach (GUIWndPuzzleBuffLuckItem item in _m_PuzzleBuffLuckItemList)
            {
                if (item.IsSelect)
                {
                    selectIdList.Add(item.getPoolId());
                }
            }

            if (selectIdList.Count != HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.luck_count)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo(TextTranslate.instance.getLanguage("#1_puzzle_no_select_tip", HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.luck_count));
                return;
            }
            
            ModelUtil.puzzleComponent.ReqSelectBuffChoices(HotfixEnum.EPuzzleBuffType.ADD_WEIGHT,selectIdList);
            
        }
        
        #endregion
    }
}
