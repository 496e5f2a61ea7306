/*
 * Shows the consort exchange window. Each time the window is shown, the target item and the cost
 * item are read from fruitsGeneralCore, and the cost count is tinted and the enable and unable
 * object groups toggled by whether the player holds enough of the cost item. _onWndInitDoneMG must
 * run first to bind the prefab properties and build the item and icon wrappers. _onShowWnd then
 * refreshes the view and binds the button, and _onHideWndMG unbinds it. Confirming in the button's
 * dialog uses the cost item from the bag.
 */
using ALPackage;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Window factory that builds this window for a given asset path, object name and layer.
    /// </summary>
    public class GUIWndGeneralActivityGetConsortFruitsGetConsort_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndGeneralActivityGetConsortFruitsGetConsort(_assetPath, _objName, _layer);
        }
    }
    public class GUIWndGeneralActivityGetConsortFruitsGetConsort : NPGGUIWndCustom
    {
        public GGUIMonoCommonItem commonItemShow;
        public Image imgCommonCostItem;
        public TextEx txtCommonCostItemNum;
        public GameObject btnAppointment;

        public TextEx txtGetTip;
        public TextEx txtUseTip;
        public GameObject[] enableGetShowGoList;
        public GameObject[] unableGetShowGoList;

        /// <summary>
        /// Color names read from the prefab; ViewUtil.GetColor turns them into colors when the
        /// count text is tinted.
        /// </summary>
        public string enoughColor;
        public string notEnoughColor;

        /// <summary>
        /// These are built only when the matching prefab reference was found, so every use checks
        /// them for null.
        /// </summary>
        GGUIWndCommonItem _m_wGetCommonItem;
        GuiWndSprite _m_wCostItemIcon;

        CommonItem _m_cGetItemShow;
        CommonCostItem _m_cCostCommonItem;
        public GUIWndGeneralActivityGetConsortFruitsGetConsort(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.WINDOW) :
    base(_monoAssetPath, _monoObjName, _layer) { }

        protected override void _onShowWnd(object _customParam)
        {
            _m_cGetItemShow = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem_show;
            _m_cCostCommonItem = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem;

            // If either config item is missing, the window is not refreshed and the button is
            // never bound.
            if (_m_cGetItemShow == null || _m_cCostCommonItem == null) return;

            _refreshWnd();

            MGUtil.combineBtnClick(btnAppointment, _onAppointmentBtnClick);
        }

        protected override void _onHideWndMG()
        {
            if (_m_wGetCommonItem != null)
            {
                _m_wGetCommonItem.hideWnd();
            }
            if (_m_wCostItemIcon != null)
            {
                _m_wCostItemIcon.hideWnd();
            }

            ALUGUICommon.uncombineBtnClick(btnAppointment, _onAppointmentBtnClick);
        }

        /// <summary>
        /// Reset clears the item view and drops the icon texture but keeps both wrappers;
        /// _onDiscard tears them down.
        /// </summary>
        protected override void _onReset()
        {
            if (_m_wGetCommonItem != null)
            {
                _m_wGetCommonItem.resetWnd();
            }
            if (_m_wCostItemIcon != null)
            {
                _m_wCostItemIcon.discardTexture();
            }
        }
        protected override void _onDiscard()
        {
            if (_m_wGetCommonItem != null)
            {
                _m_wGetCommonItem.discard();
            }
            if (_m_wCostItemIcon != null)
            {
                _m_wCostItemIcon.discard();
            }
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            // Each property is looked up by name on the prefab, and the as-casts leave a field
            // null when the name is absent or holds another type.
            commonItemShow = wnd.GetSingleProperty("commonItemShow") as GGUIMonoCommonItem;
            imgCommonCostItem = wnd.GetSingleProperty("imgCommonCostItem") as Image;
            txtCommonCostItemNum = wnd.GetSingleProperty("txtCommonCostItemNum") as TextEx;
            btnAppointment = wnd.GetSingleProperty("btnAppointment") as GameObject;

            txtGetTip = wnd.GetSingleProperty("txtGetTip") as TextEx;
            txtUseTip = wnd.GetSingleProperty("txtUseTip") as TextEx;
            enableGetShowGoList = (GameObject[])wnd.GetMultipleProperty("enableGetShowGoList", typeof(GameObject));
            unableGetShowGoList = (GameObject[])wnd.GetMultipleProperty("unableGetShowGoList", typeof(GameObject));

            enoughColor = wnd.GetSingleStringProperty("enoughColor");
            notEnoughColor = wnd.GetSingleStringProperty("notEnoughColor");

            if (commonItemShow != null)
            {
                _m_wGetCommonItem = new GGUIWndCommonItem(commonItemShow);
            }
            if (imgCommonCostItem != null)
            {
                _m_wCostItemIcon = new GuiWndSprite(imgCommonCostItem);
            }
        }

        void _refreshWnd()
        {
            if (_m_cGetItemShow == null || _m_cCostCommonItem == null) return;

            if (_m_wGetCommonItem != null)
            {
                _m_wGetCommonItem.setItemInfo(_m_cGetItemShow.itemType, _m_cGetItemShow.itemId);
                _m_wGetCommonItem.showWnd();
            }

            if (_m_wCostItemIcon != null)
            {
                // The icon comes from the cost item config, and the wrapper is shown after its
                // texture is set.
                _m_wCostItemIcon.setTexture(CommonCostItemExternsion.getItemIcon(_m_cCostCommonItem));
                _m_wCostItemIcon.showWnd();
            }

            // For a cost count of 3 the label reads x3, colored with enoughColor or
            // notEnoughColor.
            var costItemNumStr = string.Format("x{0}", _m_cCostCommonItem.count);
            if (HotfixNPGCommon.isItemEnough(_m_cCostCommonItem, false))
            {
                ALUGUICommon.setLabelTxt(txtCommonCostItemNum, NPGCommon.addColorForRichText(costItemNumStr, ViewUtil.GetColor(enoughColor)));
                // Exactly one of the two object groups is active at a time, chosen by the same
                // check as the count color.
                ALUGUICommon.setGameObjEnable(enableGetShowGoList, true);
                ALUGUICommon.setGameObjEnable(unableGetShowGoList, false);
            }
            else
            {
                ALUGUICommon.setLabelTxt(txtCommonCostItemNum, NPGCommon.addColorForRichText(costItemNumStr, ViewUtil.GetColor(notEnoughColor)));
                ALUGUICommon.setGameObjEnable(enableGetShowGoList, false);
                ALUGUICommon.setGameObjEnable(unableGetShowGoList, true);
            }

            ALUGUICommon.setLabelTxt(txtGetTip, WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_get_consort", NPGCommon.getItemName(_m_cGetItemShow)));
            ALUGUICommon.setLabelTxt(txtUseTip, WCGSingleton<TextTranslate>.instance.getLanguage("#1_token_use_tip", CommonCostItemExternsion.getItemName(_m_cCostCommonItem)));
        }

        void _onAppointmentBtnClick(GameObject _go)
        {
            // Queues a two-button confirmation dialog, and cancel does nothing.
            NPGUIQueueMgr.instance.AddNode(new GUIAddQueueWndMes_TwoBtnNode(
                WCGSingleton<TextTranslate>.instance.getLanguage("#1_consort_marriy_tip"),
                WCGSingleton<TextTranslate>.instance.getLanguage("#1_cancel"),
                () =>
                {
                    return;
                },
                WCGSingleton<TextTranslate>.instance.getLanguage("#1_ok"),
                () =>
                {
                    // Only a cost item of type E_WEAR_ITEM is used; any other type leaves the
                    // dialog open and consumes nothing. Otherwise the last queued node is
                    // force-closed before the bag uses the configured count of that item.
                    if (_m_cCostCommonItem.item.itemType != CommonEnum.EItemType.E_WEAR_ITEM) return;

                    NPGUIQueueMgr.instance.forceCloseLastNode();
                    NPPlayer.instance.bagComp.useItemForPlayer(_m_cCostCommonItem.item.itemId, _m_cCostCommonItem.count);
                }
            ));
        }
    }
}
