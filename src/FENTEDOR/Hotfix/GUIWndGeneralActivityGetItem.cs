/*
 * Shows the keepsake exchange window. The item to obtain comes from exchange_commonitem and the
 * price from exchange_cost_commonitem in fruitsGeneralCore, while the player's balance is the
 * general fruit component's money. The exchange button either confirms and requests the exchange,
 * or reports the shortfall and offers to open the fruit business window. A handler for message
 * 7012 refreshes the view. Once the obtained item is held, it rolls the UI back and queues the
 * get-consort window to open when the get-item scene quits. Show registers the button and message
 * handlers, and hide removes them.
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
    public class GUIWndGeneralActivityGetConsortFruitsGetItem_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndGeneralActivityGetConsortFruitsGetItem(_assetPath, _objName, _layer);
        }
    }
    public class GUIWndGeneralActivityGetConsortFruitsGetItem : NPGGUIWndCustom
    {
        public TextEx txtTitle;
        public GGUIMonoCommonItem commonItemGet;
        public Image imgCostItem;
        public TextEx txtCostItemNum;
        public GameObject btnExchange;
        public GameObject[] enableGetShowGoList;
        public GameObject[] unableGetShowGoList;

        public string enoughColor;
        public string notEnoughColor;

        GGUIWndCommonItem _m_wGetCommonItem;
        GuiWndSprite _m_wCostItemIcon;

        /// <summary>
        /// Config items are reread on each show: the displayed target, the item gained by
        /// exchanging and the cost paid for it.
        /// </summary>
        CommonItem _m_cGetItemShow;
        CommonCostItem _m_cGetCommonItem;
        CommonCostItem _m_cCostCommonItem;
        public GUIWndGeneralActivityGetConsortFruitsGetItem(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.WINDOW) :
    base(_monoAssetPath, _monoObjName, _layer) { }

        protected override void _onShowWnd(object _customParam)
        {
            _m_cGetItemShow = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem_show;
            _m_cGetCommonItem = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem;
            _m_cCostCommonItem = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_cost_commonitem;

            // If any config item is missing, the window is neither refreshed nor wired to the
            // button or to message 7012.
            if (_m_cGetItemShow == null || _m_cCostCommonItem == null || _m_cGetCommonItem == null) return;

            _refreshWnd();

            MGUtil.combineBtnClick(btnExchange, __onExchangeBtnClick);

            // Paired with the UnregisterMsg call in _onHideWndMG, so the handler does not stay
            // registered after the window hides.
            ALMsgSys.RegisterMsg(7012, __onExchangeRet);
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

            ALUGUICommon.uncombineBtnClick(btnExchange, __onExchangeBtnClick);

            ALMsgSys.UnregisterMsg(7012, __onExchangeRet);
        }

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
                // Setting the wrappers to null after discard makes later hide and reset calls skip
                // them.
                _m_wGetCommonItem = null;
            }
            if (_m_wCostItemIcon != null)
            {
                _m_wCostItemIcon.discard();
                _m_wCostItemIcon = null;
            }
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            txtTitle = wnd.GetSingleProperty("txtTitle") as TextEx;
            commonItemGet = wnd.GetSingleProperty("commonItemGet") as GGUIMonoCommonItem;
            imgCostItem = wnd.GetSingleProperty("imgCostItem") as Image;
            txtCostItemNum = wnd.GetSingleProperty("txtCostItemNum") as TextEx;
            btnExchange = wnd.GetSingleProperty("btnExchange") as GameObject;
            enableGetShowGoList = (GameObject[])wnd.GetMultipleProperty("enableGetShowGoList", typeof(GameObject));
            unableGetShowGoList = (GameObject[])wnd.GetMultipleProperty("unableGetShowGoList", typeof(GameObject));

            enoughColor = wnd.GetSingleStringProperty("enoughColor");
            notEnoughColor = wnd.GetSingleStringProperty("notEnoughColor");

            if (commonItemGet != null)
            {
                _m_wGetCommonItem = new GGUIWndCommonItem(commonItemGet);
            }
            if (imgCostItem != null)
            {
                _m_wCostItemIcon = new GuiWndSprite(imgCostItem);
            }
        }

        void _refreshWnd()
        {
            if (_m_cGetItemShow == null || _m_cCostCommonItem == null || _m_cGetCommonItem == null) return;

            // The title names the displayed target item through the #1_token_exchange_tip text.
            ALUGUICommon.setLabelTxt(txtTitle, WCGSingleton<TextTranslate>.instance.getLanguage("#1_token_exchange_tip", NPGCommon.getItemName(_m_cGetItemShow)));
            if (_m_wGetCommonItem != null)
            {
                _m_wGetCommonItem.setItemInfo(_m_cGetCommonItem);
                _m_wGetCommonItem.showWnd();
            }

            _refreshCostItem(ModelUtil.generalFruitComponent.getMoney());
        }

        //话费
        void _refreshCostItem(int _hasCostItemNum = -1)
        {
            if (_m_wCostItemIcon != null)
            {
                _m_wCostItemIcon.setTexture(CommonCostItemExternsion.getItemIcon(_m_cCostCommonItem));
                _m_wCostItemIcon.showWnd();
            }

            // For a price count of 10 the label reads x10.
            var costItemNumStr = string.Format("x{0}", _m_cCostCommonItem.count);
            // The check passes the fruit component's current money to isItemEnough with the cost
            // item, and the result picks the count color and which object group is active.
            if (HotfixNPGCommon.isItemEnough(_m_cCostCommonItem, false, ModelUtil.generalFruitComponent.getMoney()))
            {
                ALUGUICommon.setLabelTxt(txtCostItemNum, NPGCommon.addColorForRichText(costItemNumStr, ViewUtil.GetColor(enoughColor)));
                ALUGUICommon.setGameObjEnable(enableGetShowGoList, true);
                ALUGUICommon.setGameObjEnable(unableGetShowGoList, false);
            }
            else
            {
                ALUGUICommon.setLabelTxt(txtCostItemNum, NPGCommon.addColorForRichText(costItemNumStr, ViewUtil.GetColor(notEnoughColor)));
                ALUGUICommon.setGameObjEnable(enableGetShowGoList, false);
                ALUGUICommon.setGameObjEnable(unableGetShowGoList, true);
            }
        }

        void __onExchangeBtnClick(GameObject _go)
        {
            // The same affordability check as the cost display, run again at click time so the
            // branch follows the current money.
            if (HotfixNPGCommon.isItemEnough(_m_cCostCommonItem, false, ModelUtil.generalFruitComponent.getMoney()))
            {
                NPGUIQueueMgr.instance.AddNode(new GUIAddQueueWndMes_TwoBtnNode(
                    WCGSingleton<TextTranslate>.instance.getLanguage("#1_token_exchange_cost_tip", CommonCostItemExternsion.getItemName(_m_cGetCommonItem)),
                    WCGSingleton<TextTranslate>.instance.getLanguage("#1_cancel"),
                    () =>
                    {
                        return;
                    },
                    WCGSingleton<TextTranslate>.instance.getLanguage("#1_ok"),
                    () =>
                    {
                        // Confirming only sends the exchange request; the view is refreshed in
                        // __onExchangeRet, not here.
                        ModelUtil.generalFruitComponent.ReqExchangeKeepsake();
                    }
                ));
            }
            else
            {
                // The shortfall is the price count minus the money held. For example, a price of
                // 10 with 4 money shows 6 in the #1_ramFestival_NotEnough_num text.
                var costsHad = ModelUtil.generalFruitComponent.getMoney();
                NPGUIQueueMgr.instance.AddNode(new GUIAddQueueWndMes_TwoBtnNode(
                    WCGSingleton<TextTranslate>.instance.getLanguage("#1_ramFestival_NotEnough_num", _m_cCostCommonItem.count - costsHad, CommonCostItemExternsion.getItemName(_m_cGetCommonItem)),
                    WCGSingleton<TextTranslate>.instance.getLanguage("#1_cancel"),
                    () =>
                    {
                        return;
                    },
                    WCGSingleton<TextTranslate>.instance.getLanguage("#1_ok"),
                    () =>
                    {
                        // Confirming the shortfall dialog queues the fruit business window from
                        // the festival bundle as a popup.
                        NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(
                        "gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_business",
                        EALUIWndLayer.POPUP, null, 0L, null, true, false, false, false
                    ));
                    }
                ));
            }
        }

        /// <summary>
        /// Handler for message 7012; its arguments are ignored.
        /// </summary>
        void __onExchangeRet(object[] _objs)
        {
            _onGetItemWndHide();
        }

        void _onGetItemWndHide()
        {
            // The refresh runs first, so the cost display shows the balance after the exchange.
            _refreshWnd();

            // Only when the obtained item is now held in enough quantity does the UI roll back and
            // the follow-up window get scheduled.
            if (HotfixNPGCommon.isItemEnough(_m_cGetCommonItem, false))
            {
                NPGUIQueueMgr.instance.DoUIRollBackByEsc();
                // The get-consort window is queued from a quit delegate registered on the
                // GUIAddSceneGetItem add-scene, so it opens when that scene quits rather than at
                // once.
                _AT_AdditionMainUIScene<GUIAddSceneGetItem>.instance.regQuitDelegate(() =>
                {
                    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(
                       "gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_get_consort",
                       EALUIWndLayer.POPUP, null, 0L, null, true, false, false, false
                   ));
                });
            }
        }

    }
}
