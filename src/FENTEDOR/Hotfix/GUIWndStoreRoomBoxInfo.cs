/*
 * Shows details for one storeroom box: its reward preview, box and key icons, box count,
 * description, duration, and key count against the cost. Opening it takes the box id as its custom
 * parameter, which selects a box config whose `need_item` is the key cost. Bag and box-open
 * messages received while the window is shown all call `_refresh`. The open-one and open-all
 * buttons send use requests through the player's storeroom component, and the open-all path asks
 * for confirmation first.
 */
using System;
using Common;
using CommonEnum;
using UnityEngine;
using System.Collections.Generic;
using ALPackage;
using UnityEngine.UI;
using FENTEDOR.CustomUI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndStoreRoomBoxInfo_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndStoreRoomBoxInfo(_assetPath, _objName, _layer);
        }
    }

    // 仓库详细信息界面
    public class GUIWndStoreRoomBoxInfo : NPGGUIWndCustom
    {
        private GuiWndSprite _m_wIconWnd;

        private GuiWndSprite
            _m_wNeedIconWnd; // 箱子对应的钥匙图标,见npc_hotel_Storage_Drop_Reward.item_id, npcdo_hotel_itemdec_demand.storage_drop_id

        /// <summary>
        /// Box id received as the show parameter; it is also the lookup key in the storeroom box
        /// config.
        /// </summary>
        private long _m_boxBagItemId;
        /// <summary>
        /// Config for the displayed box. Every handler returns early while it is null.
        /// </summary>
        private StoreRoomBoxRefObj _m_storeRefObj;
        private GUIWndStoreRoomRewardContainer _m_rewardContainer;

        public GUIWndStoreRoomBoxInfo(string _monoAssetPath, string _monoObjName,
            EALUIWndLayer _layer = EALUIWndLayer.EWL_CommonUI) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            // These five registrations pair with the unregistrations in `_onHideWndMG`, so updates
            // only run while the window is shown.
            WinMsg.RegisterMsg(WinMsgType.ITEM_REMOVE, _onUpdateBagItem);
            WinMsg.RegisterMsg(WinMsgType.ITEM_CHG, _onUpdateBagItem);
            WinMsg.RegisterMsg(WinMsgType.ITEM_ADD, _onUpdateBagItem);
            WinMsg.RegisterMsg(WinMsgType.STORE_ROOM_BOX_OPEN_ONE, _onBoxOpenOne);
            WinMsg.RegisterMsg(WinMsgType.STORE_ROOM_BOX_OPEN_BATCH, _onBoxOpenBatch);
            // With a null parameter, the handlers are still registered, but the id and config from
            // an earlier show are left unchanged and no refresh runs.
            if (_customParam == null)
            {
                return;
            }

            // The parameter is the box item id as the box row passes it, a boxed int.
            _m_boxBagItemId = (int) _customParam;
            _m_storeRefObj =
                GRefdataCoreMgr.instance.storeRoomBoxRefCore.getRef(_m_boxBagItemId); // 只获取一个参照对象吧，反正都是一样的
            if (_m_storeRefObj == null)
            {
                return;
            }

            _refresh();
        }

        protected override void _onHideWndMG()
        {
            WinMsg.UnregisterMsg(WinMsgType.ITEM_REMOVE, _onUpdateBagItem);
            WinMsg.UnregisterMsg(WinMsgType.ITEM_CHG, _onUpdateBagItem);
            WinMsg.UnregisterMsg(WinMsgType.ITEM_ADD, _onUpdateBagItem);
            WinMsg.UnregisterMsg(WinMsgType.STORE_ROOM_BOX_OPEN_ONE, _onBoxOpenOne);
            WinMsg.UnregisterMsg(WinMsgType.STORE_ROOM_BOX_OPEN_BATCH, _onBoxOpenBatch);
        }

        /// <summary>
        /// Reset frees only the icon textures; the sprite wrappers remain for reuse until discard.
        /// </summary>
        protected override void _onReset()
        {
            if (_m_wIconWnd != null)
            {
                _m_wIconWnd.discardTexture();
            }

            if (_m_wNeedIconWnd != null)
            {
                _m_wNeedIconWnd.discardTexture();
            }
        }

        protected override void _onDiscard()
        {
            if (_m_rewardContainer != null)
            {
                _m_rewardContainer.discard();
            }

            _m_rewardContainer = null;
            if (_m_wIconWnd != null)
            {
                _m_wIconWnd.discard();
            }

            if (_m_wNeedIconWnd != null)
            {
                _m_wNeedIconWnd.discard();
            }
        }
        
        public Image boxIcon;
        public GameObject btnOne;
        public GameObject btnBatch;
        public TextEx txtOne;
        public TextEx txtBatch;
        public Image iconOne;
        public GUIMonoSkin monoItemContainer;
        public TextEx desc;
        public TextEx descTime;
        public TextEx txtBoxCount;
        /// <summary>
        /// Color strings passed to `addColorForRichText`; which one is used depends on whether
        /// enough keys are held.
        /// </summary>
        public string enoughShowColor;
        public string notEnoughShowColor;
        /// <summary>
        /// Bound property names must match the mono. The reward container and sprite wrappers are
        /// created only when their components exist, so each later use checks for null.
        /// </summary>
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            boxIcon = base.wnd.GetSingleProperty("boxIcon") as Image;
            btnOne = base.wnd.GetSingleProperty("btnOne") as GameObject;
            btnBatch = base.wnd.GetSingleProperty("btnBatch") as GameObject;
            txtOne = base.wnd.GetSingleProperty("txtOne") as TextEx;
            txtBatch = base.wnd.GetSingleProperty("txtBatch") as TextEx;
            iconOne = base.wnd.GetSingleProperty("iconOne") as Image;
            monoItemContainer = base.wnd.GetSingleProperty("monoItemContainer") as GUIMonoSkin;
            desc = base.wnd.GetSingleProperty("desc") as TextEx;
            descTime = base.wnd.GetSingleProperty("descTime") as TextEx;
            txtBoxCount = base.wnd.GetSingleProperty("txtBoxCount") as TextEx;
            enoughShowColor = base.wnd.GetSingleStringProperty("enoughShowColor");
            notEnoughShowColor = base.wnd.GetSingleStringProperty("notEnoughShowColor");

            MGUtil.combineBtnClick(btnOne, _onClickSelectOne);
            MGUtil.combineBtnClick(btnBatch, _onClickSelectBatch);
            if (monoItemContainer != null)
            {
                _m_rewardContainer = new GUIWndStoreRoomRewardContainer(monoItemContainer);
            }

            if (null != boxIcon)
            {
                _m_wIconWnd = new GuiWndSprite(boxIcon);
            }

            if (null != iconOne)
            {
                _m_wNeedIconWnd = new GuiWndSprite(iconOne);
            }
        }

        /// <summary>
        /// Any bag add, change or remove triggers this, but only a change to the key item required
        /// by the current box refreshes the view.
        /// </summary>
        private void _onUpdateBagItem(params object[] _obj)
        {
            if (_obj == null || _obj.Length == 0 || _m_storeRefObj == null || _m_storeRefObj.need_item == null)
            {
                return;
            }

            // The first argument is cast to `BagItem`. A non-null argument of another type throws
            // here, and a null one returns.
            var item = (BagItem) _obj[0];
            if (item == null)
            {
                return;
            }

            if (item.itemId != _m_storeRefObj.need_item.item.itemId)
            {
                return;
            }

            _refresh();
        }

        /// <summary>
        /// Opens the first box instance held for this box id. Without one, a tip naming the box is
        /// shown instead.
        /// </summary>
        private void _onClickSelectOne(GameObject _go)
        {
            if (_m_storeRefObj == null)
            {
                return;
            }

            var storeRoomBox = NPPlayer.instance.storeRoomBoxComp.getFirstBox(_m_storeRefObj.id);
            if (storeRoomBox == null)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo(
                    WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_noKey_tip",
                        NPGCommon.getItemName(EItemType.STORE_ROOM_BOX, _m_storeRefObj.id)));
                return;
            }

            // The single-use request is sent only when enough keys are held; otherwise nothing is
            // sent from this button.
            if (NPGCommon.isItemEnough(_m_storeRefObj.need_item))
            {
                NPPlayer.instance.storeRoomBoxComp.ReqStoreUseOne(storeRoomBox.storeId);
            }
        }

        /// <summary>
        /// Opens as many boxes as both the box count and the keys allow, but only after the player
        /// confirms the dialog.
        /// </summary>
        private void _onClickSelectBatch(GameObject _go)
        {
            if (_m_storeRefObj == null || _m_storeRefObj.need_item == null)
            {
                return;
            }

            var storeRoomBox = NPPlayer.instance.storeRoomBoxComp.getFirstBox(_m_storeRefObj.id);
            if (storeRoomBox == null)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo(
                    WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_noKey_tip",
                        NPGCommon.getItemName(EItemType.STORE_ROOM_BOX, _m_storeRefObj.id)));
                return;
            }

            if (NPGCommon.isItemEnough(_m_storeRefObj.need_item))
            {
                // Worked example: 5 boxes, 7 keys and a cost of 2 keys each. 7/2 uses integer
                // division and gives 3, and min(5, 3) gives 3, so the dialog shows 6 keys for 3
                // boxes.
                var storeCount = NPGCommon.getItemCount(EItemType.STORE_ROOM_BOX, _m_storeRefObj.id);
                var equalCount = NPGCommon.getItemCount(_m_storeRefObj.need_item.item);
                var okCount = Math.Min(storeCount, equalCount / _m_storeRefObj.need_item.count);
                MesMgr.instance.showTwoBtnMes(
                    WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_openBoxAll_desc",
                        okCount * _m_storeRefObj.need_item.count, NPGCommon.getItemName(_m_storeRefObj.need_item.item),
                        okCount
                        , NPGCommon.getItemName(EItemType.STORE_ROOM_BOX, _m_storeRefObj.id)),
                    WCGSingleton<TextTranslate>.instance.getLanguage("#1_cancel"), null,
                    WCGSingleton<TextTranslate>.instance.getLanguage("#1_ok"), () =>
                    {
                        // The batch request sends only the box id, not `okCount`; the count is
                        // shown in the dialog text only.
                        NPPlayer.instance.storeRoomBoxComp.ReqStoreUseBatch(_m_storeRefObj.id);
                    });
            }
        }

        /// <summary>
        /// Rebuilds every part of the view from the config and the current bag counts. If the
        /// reward config is missing, it returns before any icon or text is updated.
        /// </summary>
        private void _refresh()
        {
            if (_m_storeRefObj == null)
            {
                return;
            }

            // 显示奖励list
            if (_m_rewardContainer != null)
            {
                var reward =
                    GRefdataCoreMgr.instance.rewardMap.getRef(_m_storeRefObj.reward_id);
                if (reward == null)
                {
                    Debug.LogError("未获取到奖励内容rewardId：" + _m_storeRefObj.reward_id);
                    return;
                }

                // Guaranteed drops from every reward entry are collected into one list and given
                // to the container along with the reward's preview list.
                var previewItemList = new List<CommonCostItem>();
                foreach (var rewardItem in reward.itemList)
                {
                    if (rewardItem != null && rewardItem.certainly_drop_item_count_list != null)
                    {
                        previewItemList.AddRange(rewardItem.certainly_drop_item_count_list);
                    }
                }

                if (_m_rewardContainer != null)
                {
                    _m_rewardContainer.setInfo(reward.getPreviewItemList(), previewItemList);
                }
            }

            //显示箱子图标
            var storeBox =
                GRefdataCoreMgr.instance.storeRoomBoxRefCore.getRef(_m_storeRefObj.id); // 对应storeRoom.xls刷道具部分id
            if (_m_wIconWnd != null)
            {
                if (storeBox != null)
                {
                    _m_wIconWnd.setTexture(storeBox.spt_icon_ex);
                    _m_wIconWnd.showWnd();
                }
                else
                {
                    Debug.LogError("Error~找不到StoreRoomBoxRefObj,  id:  " + _m_storeRefObj.id);
                }
            }

            //显示key图标
            if (_m_wNeedIconWnd != null && _m_storeRefObj.need_item != null)
            {
                _m_wNeedIconWnd.setTexture(NPGCommon.getItemIcon(_m_storeRefObj.need_item.item));
                _m_wNeedIconWnd.showWnd();
            }

            //显示箱子数量
            ALUGUICommon.setLabelTxt(txtBoxCount,
                NPGCommon.getItemCount(EItemType.STORE_ROOM_BOX, _m_storeRefObj.id));
            //显示箱子详细
            if (storeBox != null)
            {
                ALUGUICommon.setLabelTxt(desc,
                    WCGSingleton<TextTranslate>.instance.getLanguage(storeBox.show_desc, storeBox.show_desc_args));
            }

            //显示剩余可使用时间长度
            ALUGUICommon.setLabelTxt(descTime,
                WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_storeroomBoxInfo_desc",
                    _m_storeRefObj.continue_time / 3600));

            //使用的id数量显示
            if (_m_storeRefObj.need_item == null)
            {
                return;
            }

            // The count is shown as `held/needed`, for example `3/2`. The color shows whether the
            // player holds enough; the extra `false` argument is passed to `isItemEnough` here but
            // not in the click handlers.
            var colorStr = NPGCommon.isItemEnough(_m_storeRefObj.need_item, false) ? enoughShowColor : notEnoughShowColor;
            ALUGUICommon.setLabelTxt(txtOne,
                NPGCommon.addColorForRichText(NPGCommon.getItemCount(_m_storeRefObj.need_item.item) + "/" +
                                              _m_storeRefObj.need_item.count, colorStr));
        }

        /// <summary>
        /// A successful open changes the box and key counts, so the view is redrawn in full.
        /// </summary>
        private void _onBoxOpenOne(object[] _args)
        {
            _refresh();
        }

        private void _onBoxOpenBatch(object[] _args)
        {
            _refresh();
        }
    }
}
