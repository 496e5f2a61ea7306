/*
 * Defines the window for one rolled reward, which marks the buff the reward came from, and a pool
 * for basic reward items. The reward window reads its parts by name when initialised and wraps an
 * embedded common item in a GGUIWndCommonItem. Its setInfo fills that wrapper and turns on at most
 * one of three markers. The pool clones a GUIMonoSkin template into GUIWndPuzzleBasicRewardItem
 * instances, hides them on reset, and discards them together with their goItem.
 */
using System;
using ALPackage;
using Common;
using Common.CustomUI;
using Hotfix;
using Hotfix.HotfixCommon;
using Hotfix.HotfixEnum;
using FENTEDOR.CustomUI;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GUIWndCrystalPuzzleRollRewardItem : NPGGUISubWndCustom
    {
        public GGUIMonoCommonItem goCommonItem;
        public GameObject      goItem;
        public GameObject      doubleShow;
        public GameObject      luckShow;
        public GameObject      selectShow;

        public GUIWndCrystalPuzzleRollRewardItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            // initWnd is called from the constructor, so the item is set up as soon as it is
            // built.
            this.initWnd();
        }

        /// <summary>
        /// Wrapper around goCommonItem. It stays null when that part is missing, and setInfo then
        /// updates only the markers.
        /// </summary>
        private GGUIWndCommonItem _m_wItemWnd;

        //--------------------------------------------------------------------------------------------------------------
        protected override void _onShowWnd() {  }
        /// <summary>
        /// Showing and hiding need no extra work; content changes only through setInfo.
        /// </summary>
        protected override void _onHideWnd() {  }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _onReset()
        {
            if (null != this._m_wItemWnd)
            {
                // A reset of the item is passed on to the wrapped common item.
                this._m_wItemWnd.resetWnd();
            }
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _onDiscard()
        {
            if (null != this._m_wItemWnd)
            {
                this._m_wItemWnd.discard();
            }
            // Nulled after discard, so a later reset or setInfo skips the wrapper.
            this._m_wItemWnd  = null;
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            // Each part is looked up by name; one of another type ends up null through the as
            // cast.
            goCommonItem = wnd.GetSingleProperty("goCommonItem") as GGUIMonoCommonItem;
            goItem = wnd.GetSingleProperty("goItem") as GameObject;
            doubleShow = wnd.GetSingleProperty("doubleShow") as GameObject;
            luckShow = wnd.GetSingleProperty("luckShow") as GameObject;
            selectShow = wnd.GetSingleProperty("selectShow") as GameObject;
                
            if (null != this.goCommonItem)
            {
                // The wrapper is built only when the common item part exists.
                this._m_wItemWnd  = new GGUIWndCommonItem(goCommonItem);
            }
        }
        //--------------------------------------------------------------------------------------------------------------
        public void setInfo(Common_ItemInfo _commonItem, EPuzzleBuffType _buffType)
        {
            // A null item returns before any marker changes, so markers from the previous info
            // stay as they were.
            if (null == _commonItem)
                return;

            if (this._m_wItemWnd != null)
            {
                // The wrapper is shown before its item info is set.
                this._m_wItemWnd.showWnd();

                this._m_wItemWnd.setItemInfo(_commonItem, null);
            }

            // All three markers are switched off first, so a reused item never keeps an old one.
            // Then one is turned on by buff type: DOUBLE shows doubleShow, ADD_WEIGHT shows
            // luckShow and EXCLUDE_ITEM shows selectShow, while any other type, such as NONE,
            // leaves all three off.
            ALUGUICommon.setGameObjEnable(doubleShow, false);
            ALUGUICommon.setGameObjEnable(luckShow, false);
            ALUGUICommon.setGameObjEnable(selectShow, false);

            // 双倍显示特效
            if (_buffType == EPuzzleBuffType.DOUBLE)
            {
                ALUGUICommon.setGameObjEnable(doubleShow, true);
            }else if (_buffType == EPuzzleBuffType.ADD_WEIGHT)
            {
                ALUGUICommon.setGameObjEnable(luckShow, true);
            }else if (_buffType == EPuzzleBuffType.EXCLUDE_ITEM)
            {
                ALUGUICommon.setGameObjEnable(selectShow, true);
            }
        }
    }

    public class GUIPuzzleBuffBasicRewardItemWndCache : _AHotfixCacheController<GUIWndPuzzleBasicRewardItem, GUIMonoSkin>
    {
        protected override string _warningTxt
        {
            get { return "GUIPuzzleBuffBasicRewardItemWndCache"; }
        }
        //--------------------------------------------------------------------------------------------------------------
        public GUIPuzzleBuffBasicRewardItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _onInit(GUIMonoSkin _template)
        {
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override GUIWndPuzzleBasicRewardItem _createItem(GUIMonoSkin _template)
        {
            // Without a template the pool gets null instead of an item.
            if (null == _template)
            {
                return null;
            }
            
            var newInst = UnityEngine.Object.Instantiate(_template);
            // A clone that Unity's null comparison reports as null also gives null.
            if (null == newInst)
            {
                return null;
            }
            return new GUIWndPuzzleBasicRewardItem(newInst);
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _resetItem(GUIWndPuzzleBasicRewardItem _item)
        {
            if (null != _item)
            {
                // Resetting only hides the basic reward item.
                _item.hideWnd();
            }
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _discardItem(GUIWndPuzzleBasicRewardItem _item)
        {
            if (null != _item)
            {
                _item.discard();
                // goItem is released only after the wrapper has been discarded.
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _onPopItem(GUIWndPuzzleBasicRewardItem _item)
        {
           
        }
        //--------------------------------------------------------------------------------------------------------------
    }
}
