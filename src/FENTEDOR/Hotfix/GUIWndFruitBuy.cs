/*
 * Runs the dialog for buying one fruit shop item with fruit money. Showing it with a valid shop
 * item loads the item through setInfo, draws the item icon and a quantity slider, and starts a
 * timer task that polls the slider, comparing its selectNum with the stored buy count. The buy
 * button sends a purchase request, and the reply comes back through message 7009, which is
 * registered on a valid show and unregistered on hide. Hide and reset clear the item id, counts
 * and timer. Discard also releases the sub-windows and the button binding.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace FENTEDOR.Hotfix
{
    public class GUIWndFruitBuy : NPGGUIWndCustom
    {
        public GGUIMonoCommonItem buyCommonItem;
        public TextEx txtBuyCost;
        public GameObject btnBuy;

        public GGUIMonoNumSlider numSlider;
        public TextEx title;
        public Image grayableImg;
        
        /// <summary>
        /// Color name read from the window properties and applied to the cost label when the chosen
        /// count is more than the money held.
        /// </summary>
        public string colorRed;
        //购买总数<=当前拥有数
        public string colorNormal;
        
        private GGUIWndCommonItem _m_wFruitItem;
        private GGUIWndNumSlider _m_wNumSlider;

        private long _m_itemId;//物品id
        private int _m_iBuyNum;//购买数量
        /// <summary>
        /// Remaining stock of the shop item. Together with the money held it caps the slider, and
        /// each matching buy reply replaces it with the reply's left count.
        /// </summary>
        private int _m_itotalNum;
        /// <summary>
        /// Fruit reference data looked up by the shop item's fruit id; _refreshWnd draws nothing
        /// while this is null.
        /// </summary>
        private GeneralFruitsInfoRefObj _m_generalFruitsInfoRefObj;

        /// <summary>
        /// Task polling the slider; _initTask replaces it, and hide, reset and discard each drop
        /// it.
        /// </summary>
        private NPMonoTaskTimerAction _m_tTask;
        
        public GUIWndFruitBuy(string _monoAssetPath, string _monoObjName, ALPackage.EALUIWndLayer _layer = ALPackage.EALUIWndLayer.Bottom) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }
        
        protected override void _onShowWnd(System.Object _customParam)
        {
            // Only a Fruit_shopItem with a positive fruit id and positive stock is loaded;
            // otherwise the window stays empty and message 7009 is not registered.
            if (_customParam == null || !(_customParam is global::Hotfix.HotfixCommon.Fruit_shopItem))
            {
                return;
            }
            var info = _customParam as global::Hotfix.HotfixCommon.Fruit_shopItem;
            if (info == null || info.getFruidId() <= 0 || info.getNum()<=0)
            {
                return;
            }
            
            setInfo(info);
            
            // Removed again in _onHideWndMG, so buy replies are handled only between a valid show
            // and the next hide.
            ALPackage.ALMsgSys.RegisterMsg(7009, _onBuy);//购买水果
        }

        protected override void _onHideWndMG()
        {
            if (this._m_wFruitItem != null)
            {
                this._m_wFruitItem.hideWnd(); 
            }
            if (this._m_wNumSlider != null)
            {
                this._m_wNumSlider.hideWnd(); 
            }
            _m_itemId = 0;//物品id
            _m_iBuyNum = 0;//购买数量
            _m_itotalNum = 0;
            _discardTask();
            
            ALPackage.ALMsgSys.UnregisterMsg(7009, _onBuy);
        }

        protected override void _onReset()
        {
            if (this._m_wFruitItem != null)
            {
                this._m_wFruitItem.resetWnd();
            }
            if (this._m_wNumSlider != null)
            {
                this._m_wNumSlider.resetWnd(); 
            }
            _m_itemId = 0;//物品id
            _m_iBuyNum = 0;//购买数量
            _m_itotalNum = 0;
            _discardTask();
        }

        protected override void _onDiscard()
        {
            if (this._m_wFruitItem != null)
            {
                this._m_wFruitItem.discard();
            }
            this._m_wFruitItem = null;
            
            if (this._m_wNumSlider != null)
            {
                this._m_wNumSlider.discard();
            }
            this._m_wNumSlider = null;
            _m_generalFruitsInfoRefObj = null;
            _discardTask();
            // Undoes the click binding made in _onWndInitDoneMG; hiding the window leaves the
            // button bound.
            ALPackage.ALUGUICommon.uncombineBtnClick(btnBuy, _onBuyBtnClick);
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            
            // Widgets come from named window properties through as, so a wrong or missing one
            // gives null and the guarded sub-window creation below is skipped.
            buyCommonItem = wnd.GetSingleProperty("buyCommonItem") as GGUIMonoCommonItem;
            txtBuyCost = wnd.GetSingleProperty("txtBuyCost") as TextEx;
            btnBuy = wnd.GetSingleProperty("btnBuy") as GameObject;
            
            numSlider = wnd.GetSingleProperty("numSlider") as GGUIMonoNumSlider;
            title = wnd.GetSingleProperty("title") as TextEx;
            grayableImg = wnd.GetSingleProperty("grayableImg") as Image;
            colorRed = wnd.GetSingleStringProperty("colorRed");
            colorNormal = wnd.GetSingleStringProperty("colorNormal");
            
            if (buyCommonItem != null)
            {
                this._m_wFruitItem = new GGUIWndCommonItem(buyCommonItem);
            }
            
            if (null != numSlider)
            {
                this._m_wNumSlider = new GGUIWndNumSlider(this.numSlider);
            }
            
            MGUtil.combineBtnClick(btnBuy,_onBuyBtnClick);

        }

        //设置购买的物品信息
        public void setInfo(global::Hotfix.HotfixCommon.Fruit_shopItem _fruitShopItem)
        {
            if (_fruitShopItem == null)
            {
                return;
            }
            // The shop item id is what the buy request sends and what replies are matched against;
            // the fruit id is used only to find reference data below.
            _m_itemId = _fruitShopItem.getId();
            // A newly loaded item always starts at a purchase count of one.
            _m_iBuyNum = 1;
            _m_itotalNum = _fruitShopItem.getNum();
            _m_generalFruitsInfoRefObj = HotfixRefdataCoreMgr.instance.generalFruitsInfoCore.getRef(_fruitShopItem.getFruidId());
            _refreshWnd();
        }
        
         private void _refreshWnd()
        {
            if (_m_generalFruitsInfoRefObj == null)
            {
                return;
            }
            if (_m_wFruitItem != null)
            {
                CommonItem item = _m_generalFruitsInfoRefObj.common_item;
                // The icon's count is the remaining stock, not the amount being bought.
                var commandData = new CommonItemData(item, _m_itotalNum);
                _m_wFruitItem.showWnd();
                _m_wFruitItem.setItemInfo(commandData);
            }

            if (_m_wNumSlider != null)
            {
                _m_wNumSlider.showWnd();
                int fruitNum = ModelUtil.generalFruitComponent.getMoney();
        
                // The third argument is the smaller of money held and remaining stock: with 5
                // money and 3 left it is 3, with 2 money and 3 left it is 2.
                _m_wNumSlider.setSliderData(1, 0,fruitNum> _m_itotalNum?_m_itotalNum: fruitNum,1);
                // Applies the starting count of one to the label and colors right away, since the
                // polling task reacts only to later changes.
                _onSliderValueChg(1);
                _initTask();
            }

            var itemName = NPGCommon.getItemName(CommonEnum.EItemType.SHARE, HotfixConst.FRUIT_MONEY_TICKET_ID);
            ALPackage.ALUGUICommon.setLabelTxt(title, TextTranslate.instance.getLanguage("#1_business_buy_fruit_tip",itemName));

        }
        
        private void _onBuyBtnClick(GameObject _go)
        {
            int fruitNum = ModelUtil.generalFruitComponent.getMoney();
            // Blocks the request when no money is held or the chosen count exceeds it; count 4
            // with money 3 shows the not-enough tip and sends nothing.
            if (fruitNum <= 0||_m_iBuyNum> fruitNum)
            {
                var itemName = NPGCommon.getItemName(CommonEnum.EItemType.SHARE, HotfixConst.FRUIT_MONEY_TICKET_ID);
                GUIAddSceneCenterTip.instance.showTextInfo(TextTranslate.instance.getLanguage("#1_fruit_money_not_enough",itemName));
                return;
            }
            // Reads the money again and also requires a loaded item and a positive count before
            // sending the request.
            if (_m_itemId > 0 && _m_iBuyNum > 0 && _m_iBuyNum <= ModelUtil.generalFruitComponent.getMoney())
            {
                ModelUtil.generalFruitComponent.ReqBuyFruit(_m_itemId, _m_iBuyNum);
            }
        }
        
        private void _onSliderValueChg(System.Int32 _sliderValue)
        {
            if (null == this._m_wNumSlider || _sliderValue < 0)
            {
                return;
            }
            // Stored first, so the polling task sees a match and stops calling here until the
            // slider moves again.
            this._m_iBuyNum = _sliderValue;

            int fruitNum = ModelUtil.generalFruitComponent.getMoney();
            ALPackage.ALUGUICommon.setLabelTxt(txtBuyCost, string.Format("{0} / {1}", this._m_iBuyNum, fruitNum));
            // The count is compared directly with the money, so each fruit costs one unit: 3
            // against 5 keeps the normal color and clears the gray, while 4 against 3 turns the
            // label red and grays the image.
            if (this._m_iBuyNum <= fruitNum)
            {
                ALPackage.ALUGUICommon.setUIObjColor(txtBuyCost,ViewUtil.GetColor(colorNormal));
                GGameCommonInfo.disgrayImage(grayableImg);
            }
            else
            {
                ALPackage.ALUGUICommon.setUIObjColor(txtBuyCost,ViewUtil.GetColor(colorRed));
                GGameCommonInfo.grayImage(grayableImg);
            }
        }
        
        private void _onBuy(params System.Object[] objs)
        {
            if (objs == null || objs.Length == 0)
            {
                return;
            }
            if (!(objs[0] is global::Hotfix.GS2GC.p207_FruitOp.GS2GC_207_005_RetBuyFruit))
            {
                return;
            }
            var info = objs[0] as global::Hotfix.GS2GC.p207_FruitOp.GS2GC_207_005_RetBuyFruit;
            if (info == null)
            {
                return;
            }
            // A reply with nothing left closes the most recent queued UI node instead of
            // refreshing this window.
            if (info.getLeftCount() <= 0)
            {
                NPGUIQueueMgr.instance.forceCloseLastNode();
                return;
            }
            // Replies for other shop items are ignored. A match takes the new stock, resets the
            // count to one and rebuilds the icon and slider.
            if (info.getShopItemId() == _m_itemId)
            {
                _m_itotalNum = info.getLeftCount();
                _m_iBuyNum  = 1;
                _refreshWnd();
            }

        }
        
        private void _discardTask()
        {
            if (_m_tTask != null)
            {
                _m_tTask.discard();
            }
            _m_tTask = null;
        }

        private void _initTask()
        {
            _discardTask();
            // Any earlier task is dropped first, so only one task calls _checkSliderValueChg, with
            // 0.1 passed as its timing value.
            _m_tTask = NPMonoTaskTimerAction.makeFrameTask(_checkSliderValueChg, 0.1f);
        }
        
        private void _checkSliderValueChg()
        {
            if (_m_wNumSlider == null)
            {
               _discardTask();
            }
            
            int value = _m_wNumSlider.selectNum;
            // Only a selectNum that differs from the stored count triggers the label and color
            // update.
            if (value != _m_iBuyNum)
            {
                _onSliderValueChg(value);
            }
            
        }
        
    }
}
