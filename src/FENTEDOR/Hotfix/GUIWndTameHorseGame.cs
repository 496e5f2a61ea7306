/*
 * Drives the tame-horse minigame screen: mode tabs, lasso choice, a shoot button and a drag area
 * for steering. Work on TameHorseGameMgr is either handed to it as a callback through
 * regInitDelegate or guarded by its isInit flag. Switching tabs asks the manager to start that
 * mode and, on success, updates tab selection, the lasso count one throw needs and the queued view
 * key. The lasso tabs mirror bag counts against that need and are refreshed when a bag message
 * names one of their items. Shooting checks the bag for the selected lasso and either throws or
 * queues the buy window.
 */
using System.Collections.Generic;
using ALPackage;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 游戏
    /// </summary>
    public class GUIWndTameHorseGame : NPGGUIWndCustom
    {
        #region prop

        #region constructed

        public GGUIMonoCommonTab tabSinglePlay;
        public GGUIMonoCommonTab tabMultiPlay;
        public GameObject btnShoot;
        public GameObject areaDragControl;
        /// <summary>
        /// Shows the icon of the selected lasso through _m_wCurrentSelectLassoIcon.
        /// </summary>
        public Image imgSelectedLasso;

        /// <summary>
        /// 索套
        /// </summary>
        public GUIMonoSkin[] listLassoItem;

        #endregion

        private GGUIWndCommonTab _m_wTabSinglePlay;
        private GGUIWndCommonTab _m_wTabMultiPlay;
        /// <summary>
        /// Active mode tab, or null before the manager callback picks one and after hide;
        /// nodeUIView and bag refreshes read it.
        /// </summary>
        private GGUIWndCommonTab _m_wCurrentSelectModel;

        /// <summary>
        /// One entry per listLassoItem skin; entry i shows lasso reference row i.
        /// </summary>
        private List<GUIWndCommonItemTab> _m_listLassoTabItem;
        private GUIWndCommonItemTab _m_wCurrentSelectLasso;
        private GuiWndSprite _m_wCurrentSelectLassoIcon;
        /// <summary>
        /// Lassos one throw needs: 1 in single mode, batch_catch_horse_count in multi mode.
        /// </summary>
        private int _m_iUseCount;

        #endregion

        public GUIWndTameHorseGame(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.E_UI_WND_LAYER_TOP_FIRST) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        #region life cycle

        protected override void _onShowWnd(object _customParam)
        {
            WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.TAME_HORSE_GAME, "驯马系统游戏窗口", true);

            // Starting a DEFAULT game is handed to the manager as a callback instead of being
            // called here.
            TameHorseGameMgr.instance.regInitDelegate(() =>
            {
                TameHorseGameMgr.instance.startGame(TameHorseGameMgr.GameModel.DEFAULT);
            });
            _refreshWnd();

            #region 注册消息
            // All three bag messages share one handler, which ignores items that are not shown as
            // lassos.
            WinMsg.RegisterMsg(WinMsgType.BAG_ITEM_UPDATE, _onBagItemChg);
            WinMsg.RegisterMsg(WinMsgType.BAG_ITEM_ADD, _onBagItemChg);
            WinMsg.RegisterMsg(WinMsgType.BAG_ITEM_RESET, _onBagItemChg);
            #endregion
        }

        protected override void _onHideWndMG()
        {
            WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.TAME_HORSE_GAME_CLOSE, "驯马系统游戏窗口退出", true);

            // Reset also goes through the manager's callback registration rather than being called
            // directly.
            TameHorseGameMgr.instance.regInitDelegate(() =>
            {
                TameHorseGameMgr.instance.resetGame();
            });
            WinMsg.UnregisterMsg(WinMsgType.BAG_ITEM_UPDATE, _onBagItemChg);
            WinMsg.UnregisterMsg(WinMsgType.BAG_ITEM_ADD, _onBagItemChg);
            WinMsg.UnregisterMsg(WinMsgType.BAG_ITEM_RESET, _onBagItemChg);

            // Cleared so nodeUIView reports no mode while the window is hidden.
            _m_wCurrentSelectModel = null;
        }

        protected override void _onReset()
        {
        }

        protected override void _onDiscard()
        {
            if (_m_wTabSinglePlay != null)
            {
                _m_wTabSinglePlay.discard();
            }
            _m_wTabSinglePlay = null;

            if(_m_wTabMultiPlay != null)
            {
                _m_wTabMultiPlay.discard();
            }
            _m_wTabMultiPlay = null;

            if(_m_wCurrentSelectLassoIcon != null)
            {
                _m_wCurrentSelectLassoIcon.discard();
            }
            _m_wCurrentSelectLassoIcon = null;

            for (int i = 0; i < _m_listLassoTabItem.Count; i++)
            {
                _m_listLassoTabItem[i].discard();
            }
            _m_listLassoTabItem.Clear();
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            #region geted prop

            tabSinglePlay = wnd.GetSingleProperty("tabSinglePlay") as GGUIMonoCommonTab;
            tabMultiPlay = wnd.GetSingleProperty("tabMultiPlay") as GGUIMonoCommonTab;
            btnShoot = wnd.GetSingleProperty("btnShoot") as GameObject;
            areaDragControl = wnd.GetSingleProperty("areaDragControl") as GameObject;
            imgSelectedLasso = wnd.GetSingleProperty("imgSelectedLasso") as Image;
            listLassoItem = wnd.GetMultipleProperty("listLassoItem", typeof(GUIMonoSkin)) as GUIMonoSkin[];

            #endregion

            // Both tabs feed the same handler, which tells them apart by reference.
            if(tabSinglePlay != null)
            {
                _m_wTabSinglePlay = new GGUIWndCommonTab(tabSinglePlay);
                _m_wTabSinglePlay.onClickTab += _onChgGameModel;
            }

            if(tabMultiPlay != null)
            {
                _m_wTabMultiPlay = new GGUIWndCommonTab(tabMultiPlay);
                _m_wTabMultiPlay.onClickTab += _onChgGameModel;
            }

            if (imgSelectedLasso != null)
            {
                _m_wCurrentSelectLassoIcon = new GuiWndSprite(imgSelectedLasso);
            }

            _m_listLassoTabItem = new List<GUIWndCommonItemTab>();
            // Each lasso skin becomes one tab entry; clicks on any of them go to
            // _onSelectLassoItem.
            for(int i = 0; i < listLassoItem.Length; i++)
            {
                var tmpItem = new GUIWndCommonItemTab(listLassoItem[i]);
                tmpItem.selectTabWnd.onClickTab += _onSelectLassoItem;

                _m_listLassoTabItem.Add(tmpItem);
            }


            #region api binding
            MGUtil.combineBtnClick(btnShoot, _onBtnShootClick);

            // Press and drag on the same area both steer the game; see the two handlers below.
            ALUGUICommon.combineBtnPress(areaDragControl, _onDragControlPress);
            ALUGUICommon.combineDrag(areaDragControl, _onDragControlDrag);

            #endregion
        }

        #endregion

        private void _refreshWnd()
        {
            // Counts are shown for single mode at once, before the manager callback reports the
            // real mode.
            _refreshLassoPart(1);

            TameHorseGameMgr.instance.regInitDelegate(() =>
            {
                #region default
                // DEFAULT is treated like SINGLE, so the single tab is selected and one lasso per
                // throw is required.
                if (TameHorseGameMgr.instance.gameModel == TameHorseGameMgr.GameModel.SINGLE || TameHorseGameMgr.instance.gameModel == TameHorseGameMgr.GameModel.DEFAULT)
                {
                    _m_wCurrentSelectModel = _m_wTabSinglePlay;
                    _m_wTabMultiPlay.setSelected(false, false);
                    _m_wTabSinglePlay.setSelected(true, false);
                    _refreshLassoPart(1);
                    // The queued key is the same string nodeUIView returns for this mode.
                    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomTabWndQueueNode("TAME_HORSE_SINGLE"));
                }
                else
                {
                    _m_wCurrentSelectModel = _m_wTabMultiPlay;
                    _m_wTabSinglePlay.setSelected(false, false);
                    _m_wTabMultiPlay.setSelected(true, false);
                    _refreshLassoPart(HotfixRefdataCoreMgr.instance.tameHorseGeneralCore.batch_catch_horse_count);
                    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomTabWndQueueNode("TAME_HORSE_MULTI"));
                }
                #endregion
            });


            #region default
            // The first lasso is selected on every refresh, replacing any earlier choice.
            if (_m_listLassoTabItem.Count > 0)
            {
                _onSelectLassoItem(_m_listLassoTabItem[0].selectTabWnd);
            }
            #endregion
        }

        private void _onBtnShootClick(GameObject _noUse)
        {
            // No throw without a selected lasso with an item, or before the manager is
            // initialised.
            if(_m_wCurrentSelectLasso == null || _m_wCurrentSelectLasso.itemWnd == null || !TameHorseGameMgr.instance.isInit)
            {
                return;
            }

            // Throws only when NPGCommon.isItemEnough accepts _m_iUseCount of the selected lasso,
            // e.g. 5 in multi mode when batch_catch_horse_count is 5.
            if(NPGCommon.isItemEnough(CommonEnum.EItemType.ITEM, _m_wCurrentSelectLasso.itemWnd.subId, _m_iUseCount))
            {
                TameHorseGameMgr.instance.inputController.thowLasso(_m_wCurrentSelectLasso.itemWnd.subId);
            }
            else
            {
                // The buy window is queued only while the input controller is enabled; otherwise
                // the click does nothing.
                if (TameHorseGameMgr.instance.inputController.isEnable)
                {
                    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/tame.unity3d", "win_tame_buy", EALUIWndLayer.E_UI_WND_LAYER_TOP_THIRD));
                }
            }
        }

        private void _onChgGameModel(GGUIWndCommonTab _tab)
        {
            if (!TameHorseGameMgr.instance.isInit)
            {
                return;
            }

            // Tabs and counts change only if startGame returns true; a refused switch leaves the
            // current tab and lasso counts as they were.
            if (_tab == _m_wTabMultiPlay)
            {
                //多人游戏
                if (TameHorseGameMgr.instance.startGame(TameHorseGameMgr.GameModel.MULTI))
                {
                    _m_wCurrentSelectModel = _tab;
                    _m_wTabSinglePlay.setSelected(false, false);
                    _m_wTabMultiPlay.setSelected(true, false);

                    _refreshLassoPart(HotfixRefdataCoreMgr.instance.tameHorseGeneralCore.batch_catch_horse_count);
                    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomTabWndQueueNode("TAME_HORSE_MULTI"));
                }
            }
            else
            {
                //单人游戏
                if (TameHorseGameMgr.instance.startGame(TameHorseGameMgr.GameModel.SINGLE))
                {
                    _m_wCurrentSelectModel = _tab;
                    _m_wTabMultiPlay.setSelected(false, false);
                    _m_wTabSinglePlay.setSelected(true, false);

                    _refreshLassoPart(1);
                    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomTabWndQueueNode("TAME_HORSE_SINGLE"));
                }
            }
        }

        /// <summary>
        /// Selects the matching tab and deselects the rest; if _tab matches none, every tab ends
        /// deselected and the previous selection is kept.
        /// </summary>
        private void _onSelectLassoItem(GGUIWndCommonTab _tab)
        {
            for(int i = 0; i < _m_listLassoTabItem.Count; i++)
            {
                if(_m_listLassoTabItem[i].selectTabWnd == _tab)
                {
                    _m_wCurrentSelectLasso = _m_listLassoTabItem[i];
                    _m_wCurrentSelectLassoIcon.setTexture(NPGCommon.getItemIcon(_m_listLassoTabItem[i].itemWnd.itemType, _m_listLassoTabItem[i].itemWnd.subId));
                    _m_wCurrentSelectLasso.selectTabWnd.setSelected(true, false);
                }
                else
                {
                    _m_listLassoTabItem[i].selectTabWnd.setSelected(false, false);
                }
            }
        }

        private void _refreshLassoPart(int _useCount)
        {
            // Stored for the shoot check; the loop below only updates what the tabs show.
            _m_iUseCount = _useCount;

            var tmpRefDataList = HotfixRefdataCoreMgr.instance.tameHorseLassoCore.refList;

            // Covers only as many rows as both the reference list and the tab list have; extra
            // tabs keep their old content.
            for(int i = 0; i < tmpRefDataList.Count && i < _m_listLassoTabItem.Count; i ++)
            {
                var tmpBagItem = NPPlayer.instance.bagComp.GetItem(tmpRefDataList[i].id);
                // A lasso missing from the bag counts as 0.
                long tmpItemCount = tmpBagItem == null ? 0 : tmpBagItem.count;

                _m_listLassoTabItem[i].itemWnd.setItemInfo(CommonEnum.EItemType.ITEM, tmpRefDataList[i].id, "", NPGCommon.getItemQuality(CommonEnum.EItemType.ITEM, tmpRefDataList[i].id));
                // Example: 2 in the bag with a need of 1 shows "2/1"; the same 2 in multi mode
                // with a need of 5 shows "2/5" in red.
                if(tmpItemCount >= _useCount)
                {
                    _m_listLassoTabItem[i].itemWnd.setNumShow(string.Format("{0}/{1}", tmpItemCount, _useCount));
                }
                else
                {
                    _m_listLassoTabItem[i].itemWnd.setNumShow(NPGCommon.addColorForRichText(string.Format("{0}/{1}", tmpItemCount, _useCount), Color.red));
                }
            }
        }

        private void _onBagItemChg(params object[] _params)
        {
            if(_params.Length == 0)
            {
                return;
            }

            var tmpBagItem = _params[0] as BagItem;

            if(tmpBagItem == null)
            {
                return;
            }

            for(int i = 0; i < _m_listLassoTabItem.Count; i ++)
            {
                // One matching item refreshes every tab with the current mode's count and stops
                // the search.
                if(tmpBagItem.itemId == _m_listLassoTabItem[i].itemWnd.subId)
                {
                    _refreshLassoPart(_m_wCurrentSelectModel == _m_wTabMultiPlay ? HotfixRefdataCoreMgr.instance.tameHorseGeneralCore.batch_catch_horse_count : 1);
                    return;
                }
            }
        }

        private void _onDragControlDrag(PointerEventData _pointData)
        {
            if (!TameHorseGameMgr.instance.isInit)
            {
                return;
            }

            // Each drag event moves the target to the pointer's screen position.
            TameHorseGameMgr.instance.inputController.setMoveTarget(_pointData.position);
        }

        private void _onDragControlPress(bool _isPress, PointerEventData _pointData)
        {
            if (!TameHorseGameMgr.instance.isInit)
            {
                return;
            }

            // Only the press-down sets a target; release is ignored.
            if (_isPress)
            {
                TameHorseGameMgr.instance.inputController.setMoveTarget(_pointData.position);
            }
        }

        /// <summary>
        /// Returns the same key that was queued when the mode tab was chosen, or empty when no mode
        /// tab is active.
        /// </summary>
        public override string nodeUIView()
        {
            if(_m_wCurrentSelectModel == null)
            {
                return string.Empty;
            }

            if(_m_wCurrentSelectModel == _m_wTabSinglePlay)
            {
                return "TAME_HORSE_SINGLE";
            }
            else if(_m_wCurrentSelectModel == _m_wTabMultiPlay)
            {
                return "TAME_HORSE_MULTI";
            }

            return string.Empty;
        }
    }
}
