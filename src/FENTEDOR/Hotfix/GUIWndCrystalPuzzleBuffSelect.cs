/*
 * Lets the player mark exactly select_count entries of the crystal puzzle item pool for the
 * EXCLUDE_ITEM puzzle buff, and submits them through crystalPuzzleComponent.ReqSelectBuffChoices.
 * The factory constructs the window, and init reads skin properties, builds the row cache and
 * hooks the confirm button. Showing pops a cached GUIWndCrystalPuzzleBuffSelectItem for every pool
 * row, restores the buff's saved selection and subscribes to clicks. _refresh then updates the
 * counter label, the button tint and the row locks. Hiding returns all rows to the cache and
 * empties the list that the next show fills again.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using FENTEDOR.CustomUI;
using FENTEDOR;
using UnityEngine.UI;
using Hotfix;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GUIWndCrystalPuzzleBuffSelect_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndCrystalPuzzleBuffSelect(_assetPath, _objName, _layer);
        }
    }

    public class GUIWndCrystalPuzzleBuffSelect : NPGGUIWndCustom
    {
        public RectTransform itemParent;
        public GUIMonoSkin prefabBuffSelectItem;
        public GameObject btnSure;
        public TextEx desc;
        public Image imgBtn;
        public TextEx txtCount;
        private GUICrystalPuzzleBuffSelectItemWndCache _m_cacheItem;
        private List<GUIWndCrystalPuzzleBuffSelectItem> _m_PuzzleBuffSelectItemList;

        public GUIWndCrystalPuzzleBuffSelect(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.POP) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            // If the EXCLUDE_ITEM buff info is missing, the window builds no rows and skips
            // _refresh.
            PuzzleBuffInfo _buffInfo = ModelUtil.crystalPuzzleComponent.GetBuffInfo(global::Hotfix.HotfixEnum.EPuzzleBuffType.EXCLUDE_ITEM);
            if (_buffInfo == null)
            {
                return;
            }

            // When the parameter's ToString parses as true, saved choices are ignored and every
            // row starts cleared. Null or any unparsable value leaves the saved ids selected.
            bool _isResetShow = false;
            if (_customParam != null)
            {
                bool.TryParse(_customParam.ToString(), out _isResetShow);
            }


            List<CrystalPuzzleItemPoolRefObj> _poolList = HotfixRefdataCoreMgr.instance.crystalPuzzleItemPoolCore.refList;

            for (int j = 0; j < _poolList.Count; j++)
            {
                CrystalPuzzleItemPoolRefObj _item = _poolList[j];
                GUIWndCrystalPuzzleBuffSelectItem _wnd = _m_cacheItem.popItem();
                _m_PuzzleBuffSelectItemList.Add(_wnd);
                // Cached rows may carry an old parent, position and scale, so all three are reset.
                // Sending each row to the last sibling slot keeps the layout in pool order.
                _wnd.rectTransform.SetParent(itemParent);
                _wnd.rectTransform.localPosition = Vector3.zero;
                _wnd.rectTransform.localScale = Vector3.one;
                GameObject _go = _wnd.getGameObj();
                if (null != _go && null != _go.transform)
                {
                    _go.transform.SetAsLastSibling();
                }
                _wnd.showWnd();
                _wnd.setInfo(_item);
                _wnd.setIsSelect(_buffInfo.selectedItemList.Contains(_item.id) && !_isResetShow);
                // All rows begin unlocked. The _refresh call after the loop locks the others when
                // the saved picks already fill select_count.
                _wnd.setIsNotSelect(false);
                // Nulling first removes a subscription left by the row's previous use, so
                // _onClickWnd runs once per click.
                _wnd.OnClickItem = null;
                _wnd.OnClickItem += _onClickWnd;
            }

            _refresh();
        }

        protected override void _onHideWndMG()
        {
            if (_m_PuzzleBuffSelectItemList != null)
            {
                for (int j = 0; j < _m_PuzzleBuffSelectItemList.Count; j++)
                {
                    _m_cacheItem.pushBackCacheItem(_m_PuzzleBuffSelectItemList[j]);
                }
                _m_PuzzleBuffSelectItemList.Clear();
            }
        }

        protected override void _onReset()
        {
        }

        /// <summary>
        /// Rows still in use are returned before the cache itself is discarded.
        /// </summary>
        protected override void _onDiscard()
        {
            if (_m_PuzzleBuffSelectItemList != null)
            {
                for (int j = 0; j < _m_PuzzleBuffSelectItemList.Count; j++)
                {
                    _m_cacheItem.pushBackCacheItem(_m_PuzzleBuffSelectItemList[j]);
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
            prefabBuffSelectItem = wnd.GetSingleProperty("prefabBuffSelectItem") as GUIMonoSkin;
            btnSure = wnd.GetSingleProperty("btnSure") as GameObject;
            desc = wnd.GetSingleProperty("desc") as TextEx;
            imgBtn = wnd.GetSingleProperty("imgBtn") as Image;
            txtCount = wnd.GetSingleProperty("txtCount") as TextEx;

            if (_m_cacheItem == null)
            {
                // Built once with the row prefab and released in _onDiscard.
                _m_cacheItem = new GUICrystalPuzzleBuffSelectItemWndCache(3, 100);
                _m_cacheItem.init(prefabBuffSelectItem);
            }

            _m_PuzzleBuffSelectItemList = new List<GUIWndCrystalPuzzleBuffSelectItem>();

            MGUtil.combineBtnClick(btnSure, _onClickSelect, false);
        }

        /// <summary>
        /// Locked rows ignore clicks, so with select_count rows chosen the player must deselect one
        /// before picking another.
        /// </summary>
        private void _onClickWnd(GUIWndCrystalPuzzleBuffSelectItem _wnd)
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
        /// Recounts the selected rows each time. At or above select_count, the confirm image is
        /// un-grayed and each unselected row is locked; below it, the image is grayed and those
        /// rows are unlocked. With select_count 2 and one row picked, the label reads "1/2" and
        /// every row stays clickable; a second pick gives "2/2" and locks the rest.
        /// </summary>
        private void _refresh()
        {
            // There is nothing to show when no rows were built.
            if (_m_PuzzleBuffSelectItemList == null || _m_PuzzleBuffSelectItemList.Count == 0)
            {
                return;
            }

            ALUGUICommon.setLabelTxt(desc,  WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_abandon_buff_tip",
                HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.select_count));

            int _count = 0;
            foreach (var _item in _m_PuzzleBuffSelectItemList)
            {
                if (_item.IsSelect)
                {
                    _count++;
                }
            }

            if (_count >= HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.select_count)
            {
                GGameCommonInfo.disgrayImage(imgBtn);
            }
            else
            {
                GGameCommonInfo.grayImage(imgBtn);
            }

            foreach (var _item in _m_PuzzleBuffSelectItemList)
            {
                if (_item.IsSelect)
                {
                    continue;
                }
                _item.setIsNotSelect(_count >= HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.select_count);
            }

            ALUGUICommon.setLabelTxt(txtCount, _count + "/" + HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.select_count);
        }

        /// <summary>
        /// Gathers the pool ids of the selected rows and sends them only when exactly select_count
        /// are chosen. Any other count shows a tip with the required number and sends nothing.
        /// </summary>
        private void _onClickSelect(GameObject _go)
        {
            List<long> _selectIdList = new List<long>();
            foreach (var _item in _m_PuzzleBuffSelectItemList)
            {
                if (_item.IsSelect)
                {
                    _selectIdList.Add(_item.getPoolId());
                }
            }

            if (_selectIdList.Count != HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.select_count)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo(WCGSingleton<TextTranslate>.instance.getLanguage("#1_puzzle_no_select_tip",
                    HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.select_count));
                return;
            }

            ModelUtil.crystalPuzzleComponent.ReqSelectBuffChoices(global::Hotfix.HotfixEnum.EPuzzleBuffType.EXCLUDE_ITEM,_selectIdList);
        }
    }
}
