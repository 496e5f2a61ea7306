/*
 * Declares the factory and the window reporting that a store-room box was put in the bag. On show,
 * the first entry of a List<Common_ItemInfo> parameter supplies a sub id, which picks the box icon
 * texture and name, and the "don't remind" toggle is unticked. Clicking the toggle's button flips
 * it and writes the new state to the account setting. The go button checks that the archery
 * activity is started or finished, then queues the store-room window. customNodeEnable reads true
 * after init and false once the window has been shown.
 */
using ALPackage;
using Common;
using Hotfix;
using Hotfix.HotfixCommon;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{

    /// <summary>
    /// 入袋成功窗口工厂
    /// </summary>
    public class GGUIWndArcheryStoreBoxGet_Factory : ICustomWndFactory
    {

        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GGUIWndArcheryStoreBoxGet(_assetPath, _objName, _layer);
        }

    }

    /// <summary>
    /// 入袋成功窗口
    /// </summary>
    public class GGUIWndArcheryStoreBoxGet : NPGGUIWndCustom
    {

        #region 布局

        /// <summary>
        /// Layout references filled in _onWndInitDoneMG. The as-casts leave them null when a
        /// property does not match.
        /// </summary>
        public Image icon;
        public TextEx txtName;
        public GGUIMonoCommonTab ignoreToggle;
        public GameObject ignoreBtn;
        public GameObject btnGo;

        #endregion
        #region 变量

        /// <summary>
        /// Icon wrapper. It exists only when icon resolved.
        /// </summary>
        GuiWndSprite _m_wIconWnd;
        /// <summary>
        /// Backing value for customNodeEnable. It is set true at init and false on every show that
        /// has a usable item list.
        /// </summary>
        private bool _m_bEnable;
        GGUIWndCommonToggle _m_wIgnoreTge;

        #endregion

        #region NPGGUIWndCustom

        public GGUIWndArcheryStoreBoxGet(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.Common)
            : base(_monoAssetPath, _monoObjName, _layer) { }

        protected override void _onShowWnd(object _customParam)
        {
            // A null parameter or an empty list ends the show without touching the icon, name or
            // toggle.
            if( _customParam == null )
            {
                return;
            }
            List<Common_ItemInfo> itemObjList = (List<Common_ItemInfo>)_customParam;
            if (itemObjList == null || itemObjList.Count < 1)
            {
                return;
            }
            // Only the first item is displayed; any later entries are ignored.
            Common_ItemInfo itemObj = itemObjList[0];
            // 设置库房宝箱逐渐
            if (_m_wIconWnd != null)
            {
                // The icon comes from the store-room box record whose id is the item's sub id. A
                // missing record logs an error and leaves the icon as it was.
                StoreRoomBoxRefObj storeRoomBoxRefObj = GRefdataCoreMgr.instance.storeRoomBoxRefCore.getRef(itemObj.getSubId());
                if (storeRoomBoxRefObj != null)
                {
                    _m_wIconWnd.showWnd();
                    // 设置宝箱样式
                    _m_wIconWnd.setTexture(storeRoomBoxRefObj.spt_icon_ex);
                }
                else
                {
                    Debug.LogError("Error~找不到StoreRoomBoxRefObj,  id:  " + itemObj.getSubId());
                }
            }
            // 宝箱名称
            ALUGUICommon.setLabelTxt(txtName, NPGCommon.getItemName((CommonEnum.EItemType)itemObj.getItemType(), itemObj.getSubId()));

            _m_bEnable = false;

            // 不再提示操作
            if(_m_wIgnoreTge != null)
            {
                _m_wIgnoreTge.showWnd();
                // Starts unticked on every show, whatever was chosen the last time.
                _m_wIgnoreTge.setSelected(false, false);
            }
        }

        protected override void _onHideWndMG()
        {
        }

        protected override void _onReset()
        {
            if(_m_wIconWnd != null)
            {
                // Releases the loaded icon texture but keeps the wrapper for the next show.
                _m_wIconWnd.discardTexture();
            }
            if( _m_wIgnoreTge != null)
            {
                _m_wIgnoreTge.resetWnd();
            }
        }

        protected override void _onDiscard()
        {
            if(_m_wIconWnd != null)
            {
                _m_wIconWnd.discard();
            }
            _m_wIconWnd = null;
            if( _m_wIgnoreTge != null)
            {
                _m_wIgnoreTge.discard();
            }
            _m_wIgnoreTge = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            icon = wnd.GetSingleProperty("icon") as Image;
            txtName = wnd.GetSingleProperty("txtName") as TextEx;
            ignoreToggle = wnd.GetSingleProperty("ignoreToggle") as GGUIMonoCommonTab;
            ignoreBtn = wnd.GetSingleProperty("ignoreBtn") as GameObject;
            btnGo = wnd.GetSingleProperty("btnGo") as GameObject;

            if (icon != null)
            {
                _m_wIconWnd = new GuiWndSprite(icon);
            }

            // 设置按钮回调
            MGUtil.combineBtnClick(ignoreBtn, _onClickIgnoreTge, false);
            MGUtil.combineBtnClick(btnGo, _onClickStoreRoom, false);

            // The toggle is unticked right after creation. Its clicks arrive through ignoreBtn and
            // _onClickIgnoreTge rather than through the toggle itself.
            if(ignoreToggle != null)
            {
                _m_wIgnoreTge = new GGUIWndCommonToggle(ignoreToggle);
                _m_wIgnoreTge.setSelected(false, false);
            }

            _m_bEnable = true;
        }

        public override bool customNodeEnable
        {
            get
            {
                return _m_bEnable;
            }
        }

        #endregion

        #region event

        //忽略提示操作
        private void _onClickIgnoreTge(GameObject _go)
        {
            if(_m_wIgnoreTge == null)
            {
                return;
            }
            // Flips the toggle by hand and stores the new state. Example: an unticked toggle gives
            // isSelected false, so the toggle turns on and true is written to the account setting.
            bool isSelected = _m_wIgnoreTge.isOn;
            _m_wIgnoreTge.setSelected(!isSelected, false);
            //设置账户设置
            if (HotfixAccountSettingMgr.instance.hotfixAccountSetting != null)
            {
                HotfixAccountSettingMgr.instance.hotfixAccountSetting.setLastOpenArcheryStoreBoxTime(!isSelected);
            }
            else
            {
                Debug.LogError("HotfixAccountSettingMgr.instance.hotfixAccountSetting == null");
            }
        }

        // 跳转到库房设定界面
        private void _onClickStoreRoom(GameObject _go)
        {
            // --活动界面检测
            var activityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.ARCHERY_ACTIVITY_ID);
            // Only the Start and Finish statuses pass. A missing activity record or any other
            // status shows the activity-over tip and stops.
            if (activityInfo == null || (activityInfo.ActivityStatus != EActivityStatus.Start && activityInfo.ActivityStatus != EActivityStatus.Finish))
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
                return;
            }

            // Adds a queue node naming the archery bundle and the store-room window object on the
            // common layer.
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_storeroom", EALUIWndLayer.Common));
        }

        #endregion

    }
}
