/*
 * Shows a confirmation tip before a food is eaten, with a "don't remind again" toggle that is
 * saved in the account settings. The caller passes a two-element list: the food's ref object and
 * an Action that only the confirm button runs. Both buttons then roll the UI queue back as if Esc
 * were pressed. Init binds the widgets and wraps the toggle once, show loads the saved setting
 * into it, and discard frees the wrapper.
 */
namespace FENTEDOR.Hotfix
{
    using ALPackage;
    using Hotfix;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class GUIWndGeneralActivityFoodChooseTip : NPGGUIWndCustom
    {
        public GameObject btnSure;
        public GameObject btnCancel;
        public TextEx txtDesc;
        public GGUIMonoCommonTab ignoreToggle;
        public GameObject btnIgnore;
        private GGUIWndCommonToggle _m_wIgnoreTge;
        /// <summary>
        /// Callback taken from the show parameter's second element. The confirm button runs it
        /// before closing; cancel never runs it.
        /// </summary>
        private Action _m_hideAction;

        public GUIWndGeneralActivityFoodChooseTip(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.NORMAL_LAYER) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onDiscard()
        {
            if (this._m_wIgnoreTge != null)
            {
                this._m_wIgnoreTge.discard();
            }
            this._m_wIgnoreTge = null;
        }

        protected override void _onHideWndMG()
        {
        }

        private void _onClickCancel(GameObject _go)
        {
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
        }

        /// <summary>
        /// The callback runs before the queue rollback, so it executes while this window is still
        /// the current queue node.
        /// </summary>
        private void _onClickConfrimButton(GameObject _go)
        {
            if (this._m_hideAction != null)
            {
                this._m_hideAction();
            }
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
        }

        /// <summary>
        /// The toggle is flipped here rather than by its own click. The old value is read, and its
        /// negation is written to both the widget and the account setting, so isOn true becomes
        /// false in both. If the setting object is missing, the widget still flips, nothing is
        /// saved and an error is logged.
        /// </summary>
        private void _onClickIgnoreTge(GameObject _go)
        {
            if (this._m_wIgnoreTge != null)
            {
                bool isOn = this._m_wIgnoreTge.isOn;
                this._m_wIgnoreTge.setSelected(!isOn, false);
                if (HotfixAccountSettingMgr.instance.hotfixAccountSetting != null)
                {
                    HotfixAccountSettingMgr.instance.hotfixAccountSetting.setIgnoreChooseFoodTip(!isOn);
                }
                else
                {
                    global::Debug.LogError("HotfixAccountSettingMgr.instance.hotfixAccountSetting == null");
                }
            }
        }

        protected override void _onReset()
        {
            if (this._m_wIgnoreTge != null)
            {
                this._m_wIgnoreTge.resetWnd();
            }
        }

        /// <summary>
        /// Only a List&lt;object&gt; of exactly two elements is used; any other parameter leaves
        /// the window as it was. The description is filled only when element 0 is a food ref, with
        /// the ticket's item name and the food's item name formatted into the localized text.
        /// </summary>
        protected override void _onShowWnd(object _customParam)
        {
            if (_customParam != null)
            {
                List<object> list = _customParam as List<object>;
                if ((list != null) && (list.Count == 2))
                {
                    GeneralFoodInfoRefObj effect = null;
                    if (list[0] != null)
                    {
                        effect = list[0] as GeneralFoodInfoRefObj;
                    }
                    if (list[1] != null)
                    {
                        this._m_hideAction = (Action) list[1];
                    }
                    if (this._m_wIgnoreTge != null)
                    {
                        this._m_wIgnoreTge.showWnd();
                        // Falls back to unchecked when the account settings are not loaded.
                        bool ignoreChooseFoodTip = false;
                        if (HotfixAccountSettingMgr.instance.hotfixAccountSetting != null)
                        {
                            ignoreChooseFoodTip = HotfixAccountSettingMgr.instance.hotfixAccountSetting.IgnoreChooseFoodTip;
                        }
                        this._m_wIgnoreTge.setSelected(ignoreChooseFoodTip, false);
                    }
                    if (effect != null)
                    {
                        ALUGUICommon.setLabelTxt(this.txtDesc, WCGSingleton<TextTranslate>.instance.getLanguage("#1_eat_food_cost_item_tip", new object[] { NPGCommon.getItemName(CommonEnum.EItemType.Material, HotfixConst.FOOD_ACTIVITY_TICKET_ID), NPGCommon.getItemName(effect.common_item) }));
                    }
                }
            }
        }

        /// <summary>
        /// Widgets are looked up by name in the window's property table. The toggle wrapper is made
        /// only when the tab exists, and it starts unchecked so it holds a value before the first
        /// show.
        /// </summary>
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            this.btnSure = base.wnd.GetSingleProperty("btnSure") as GameObject;
            this.btnCancel = base.wnd.GetSingleProperty("btnCancel") as GameObject;
            this.txtDesc = base.wnd.GetSingleProperty("txtDesc") as TextEx;
            this.ignoreToggle = base.wnd.GetSingleProperty("ignoreToggle") as GGUIMonoCommonTab;
            this.btnIgnore = base.wnd.GetSingleProperty("btnIgnore") as GameObject;
            if (this.ignoreToggle != null)
            {
                this._m_wIgnoreTge = new GGUIWndCommonToggle(this.ignoreToggle);
                this._m_wIgnoreTge.setSelected(false, false);
            }
            MGUtil.combineBtnClick(this.btnSure, new Action<GameObject>(this._onClickConfrimButton), false);
            MGUtil.combineBtnClick(this.btnCancel, new Action<GameObject>(this._onClickCancel), false);
            MGUtil.combineBtnClick(this.btnIgnore, new Action<GameObject>(this._onClickIgnoreTge), false);
        }
    }
}
