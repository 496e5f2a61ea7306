/*
 * Shows one shop listing row: the fruit's item icon with the listed count, the count as text, and
 * the seller's name, all taken from a Fruit_shopItem. The parent list binds data with setInfo and
 * changes stock with updateCount, and both redraw through _refresh. Clicking the row opens the buy
 * window for that listing, or shows a tip naming the money ticket when the buy conditions are not
 * met.
 */
using ALPackage;
using Hotfix;
using Hotfix.HotfixCommon;
using FENTEDOR.CustomUI;
using FENTEDOR.Customize.Tips;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndFruitBusinessItem : NPGGUISubWndCustom
    {
        /// <summary>
        /// Id of the bound listing, which the parent uses to find this row after a buy reply. It
        /// stays 0 until setInfo binds data.
        /// </summary>
        public long itemId
        {
            get { return _m_itemId; }
        }
        
        /// <summary>
        /// 物品外框
        /// </summary>
        public GameObject goItem = null;
        /// <summary>
        /// 水果对象
        /// </summary>
        public GGUIMonoCommonItem fruitItemMono = null;
        /// <summary>
        /// 水果数量
        /// </summary>
        public TextEx txtMoney = null;
        /// <summary>
        /// 水果类型对象
        /// </summary>
        public TextEx txtName = null;
        /// <summary>
        /// 物品按钮对象
        /// </summary>
        public GameObject btnFruit = null;

        /// <summary>
        /// 水果对象
        /// </summary>
        private GGUIWndCommonItem _m_wFruitItem = null;

        private long _m_itemId;
        /// <summary>
        /// 水果信息
        /// </summary>
        private GeneralFruitsInfoRefObj _m_generalFoodInfoRefObj = null;
        /// <summary>
        /// 商店水果信息
        /// </summary>
        private Fruit_shopItem _m_iFruitShopInfo = null;

        public GUIWndFruitBusinessItem(GUIMonoSkin _wnd)
            : base(_wnd)
        {
            initWnd();
        }

        protected override void _onShowWnd()
        {
            if (null != _m_wFruitItem)
            {
                _m_wFruitItem.showWnd();
            }
        }

        protected override void _onHideWnd()
        {
            if (null != _m_wFruitItem)
            {
                _m_wFruitItem.hideWnd();
            }
        }

        protected override void _onReset()
        {
            if (null != _m_wFruitItem)
            {
                _m_wFruitItem.resetWnd();
            }
        }

        protected override void _onDiscard()
        {
            // Discards the icon wrapper and drops the cached reference data. The bound listing
            // stays referenced.
            if (null != _m_wFruitItem)
            {
                _m_wFruitItem.discard();
            }
            _m_wFruitItem = null;
            _m_generalFoodInfoRefObj = null;
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            goItem = wnd.GetSingleProperty("goItem") as GameObject;
            fruitItemMono = wnd.GetSingleProperty("fruitItemMono") as GGUIMonoCommonItem;
            txtMoney = wnd.GetSingleProperty("txtMoney") as TextEx;
            txtName = wnd.GetSingleProperty("txtName") as TextEx;
            btnFruit = wnd.GetSingleProperty("btnFruit") as GameObject;
            if (fruitItemMono != null)
            {
                _m_wFruitItem = new GGUIWndCommonItem(fruitItemMono);
            }
            MGUtil.combineBtnClick(btnFruit, _onClickFruit);
        }

        /// <summary>
        /// Null data is ignored, and the previous listing and id are kept.
        /// </summary>
        public void setInfo(Fruit_shopItem _fruitShopItem)
        {
            if (null == _fruitShopItem)
            {
                return;
            }

            _m_iFruitShopInfo = _fruitShopItem;
            _m_itemId = _m_iFruitShopInfo.getId();
            _refresh();
        }
        
        /// <summary>
        /// Writes the count into the bound Fruit_shopItem, which is the same object the parent's
        /// data list holds, and then redraws.
        /// </summary>
        public void updateCount(int _leftCount)
        {
            if(null == _m_iFruitShopInfo)
                return;
            
            _m_iFruitShopInfo.setNum(_leftCount);
            
            _refresh();
        }

        private void _refresh()
        {
            if (null == _m_iFruitShopInfo)
            {
                return;
            }
            // Reference data is looked up on every redraw. An unknown fruit id leaves the icon and
            // texts unchanged.
            _m_generalFoodInfoRefObj = HotfixRefdataCoreMgr.instance.generalFruitsInfoCore.getRef(_m_iFruitShopInfo.getFruidId());
            if (null == _m_generalFoodInfoRefObj)
            {
                return;
            }
            
            if(null != _m_wFruitItem)
            {
                _m_wFruitItem.setItemInfo(new CommonItemData(_m_generalFoodInfoRefObj.common_item, _m_iFruitShopInfo.getNum()));
            }
            
            ALUGUICommon.setLabelTxt(txtMoney, _m_iFruitShopInfo.getNum());
            ALUGUICommon.setLabelTxt(txtName, _m_iFruitShopInfo.getVenderName());
        }
        
        /// <summary>
        /// 点击物品
        /// </summary>
        private void _onClickFruit(GameObject _go)
        {
            // The buy window opens only when the listing has a fruit id above 0, stock above 0,
            // and the player has at least 1 money. The listing object is passed to that window as
            // its parameter.
            if (null != _m_iFruitShopInfo && _m_iFruitShopInfo.getFruidId() > 0 && _m_iFruitShopInfo.getNum() > 0 && ModelUtil.generalFruitComponent.getMoney() >= 1)
            {
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_business_buy", EALUIWndLayer.mgSecondWnd, _m_iFruitShopInfo, 0, null));
            }
            else
            {
                // The ticket name fills both placeholders of the tip text.
                string fruitMoneyName = NPGCommon.getItemName(CommonEnum.EItemType.Item, HotfixConst.FRUIT_MONEY_TICKET_ID);
                GGUIWndCenterTips.instance.showTextInfo(TextTranslate.instance.getLanguage("#1_activity_buy_no_money_get", fruitMoneyName, fruitMoneyName));
            }
        }
    }
}
