/*
 * Shows the food activity's blessed foods and how many players share the blessing. Each show marks
 * the luck tip as opened in the account settings and then calls _refresh. _refresh fills the item
 * container from the food component's blessed list and titles the window with the first blessed
 * food's name and the player count. Init makes the container from its skin, and discard frees it.
 */
namespace FENTEDOR.Hotfix
{
    using ALPackage;
    using Hotfix;
    using FENTEDOR.CustomUI;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class GUIWndGeneralActivityLuckFoodTip : NPGGUIWndCustom
    {
        public GUIMonoSkin monoItemContainerTicket;
        public TextEx txtTitle;
        private GUIWndCommonItemContainer _m_wRewardContainer;

        public GUIWndGeneralActivityLuckFoodTip(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.NORMAL_LAYER) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        /// <summary>
        /// Rebuilds everything from the current component data on each call. Ids without a food ref
        /// are skipped, and each shown item has count 1.
        /// </summary>
        public void _refresh()
        {
            List<CommonItemData> _allShowItemList = new List<CommonItemData>();
            // A null blessedFoodList is treated as empty here, so the title check below is still reached.
            foreach (int num in ModelUtil.generalFoodComponent.blessedFoodList ?? new List<int>())
            {
                GeneralFoodInfoRefObj reff = HotfixRefdataCoreMgr.instance.generalFoodInfoCore.getRef(num);
                if (reff != null)
                {
                    CommonItemData data = new CommonItemData(reff.common_item, 1L);
                    _allShowItemList.Add(data);
                }
            }
            if (this._m_wRewardContainer != null)
            {
                this._m_wRewardContainer.setShowData(_allShowItemList);
            }
            // The title uses only the first id. If that id has no ref, the title keeps its old
            // text even when later ids resolve. For example, the list [7, 9] with 7 unknown shows
            // one item and leaves the title unchanged.
            List<int> blessedFoodList = ModelUtil.generalFoodComponent.blessedFoodList;
            if ((blessedFoodList != null) && (blessedFoodList.Count > 0))
            {
                GeneralFoodInfoRefObj effect = HotfixRefdataCoreMgr.instance.generalFoodInfoCore.getRef((long) ModelUtil.generalFoodComponent.blessedFoodList[0]);
                if (effect != null)
                {
                    ALUGUICommon.setLabelTxt(this.txtTitle, WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_eat_food_all_num", new object[] { NPGCommon.getItemName(effect.common_item), ModelUtil.generalFoodComponent.blessPlayerNum }));
                }
            }
        }

        protected override void _onDiscard()
        {
            if (this._m_wRewardContainer != null)
            {
                this._m_wRewardContainer.discard();
            }
            this._m_wRewardContainer = null;
        }

        protected override void _onHideWndMG()
        {
        }

        protected override void _onReset()
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            // The opened flag is set before drawing. When the settings object is missing, an error
            // is logged and the window is still drawn.
            if (HotfixAccountSettingMgr.instance.hotfixAccountSetting != null)
            {
                HotfixAccountSettingMgr.instance.hotfixAccountSetting.setLastOpenFoodActivityLuckTip(true);
            }
            else
            {
                global::Debug.LogError("HotfixAccountSettingMgr.instance.hotfixAccountSetting == null");
            }
            this._refresh();
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            this.monoItemContainerTicket = base.wnd.GetSingleProperty("monoItemContainerTicket") as GUIMonoSkin;
            this.txtTitle = base.wnd.GetSingleProperty("txtTitle") as TextEx;
            if (this.monoItemContainerTicket != null)
            {
                this._m_wRewardContainer = new GUIWndCommonItemContainer(this.monoItemContainerTicket);
            }
        }
    }
}
