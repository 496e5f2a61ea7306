/*
 * Drives one row of the fruit selling list: an icon with the owned count, a slider from zero to
 * that count, and labels for the selected count and its sell money. The selection changes only in
 * _onSliderValueChg, which reports the previous and new counts through onSellNumChg before storing
 * the new one. The add and reduce buttons just move the slider, and the owning window's polling
 * passes the slider value back into _onSliderValueChg. setData sets the slider and the selection
 * to zero without notifying.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndFruitSellItem : NPGGUISubWndCustom
    {
        public GameObject goItem;
        public GGUIMonoCommonItem leftFruitItemMono;
        public TextEx txtSellMoney;
        public TextEx txtSellNum;

        public Slider slider;
        public GameObject btn_reduce;
        public GameObject btn_add;
        
        /// <summary>
        /// Objects shown only while at least one fruit is selected.
        /// </summary>
        public GameObject[] hasSellNumShow;
        
        private GGUIWndCommonItem _m_wLeftFruitItem;
        
        private FruitInfo _m_iFruitInfo;
        private CommonItem _m_iCommonItem;

        /// <summary>
        /// Selected sell count, held between 0 and the owned count by the slider range and the
        /// button limits.
        /// </summary>
        private int _m_iCurSelectNum;

        /// <summary>
        /// Called with the previous and new counts before the new count is stored; reset and
        /// discard clear it.
        /// </summary>
        public System.Action<int, int> onSellNumChg;
        
        public int curSelectNum
        {
            get
            {
                return _m_iCurSelectNum;
            }
        }      
        public long fruitId
        {
            get
            {
                if (this._m_iFruitInfo == null || _m_iFruitInfo.fruitsInfo == null)
                {
                    // -1 marks a row with no fruit data, and the selling window skips such rows
                    // when it builds the request.
                    return -1;
                }
                
                return _m_iFruitInfo.fruitsInfo.id;
            }
        }

        
        
        public GUIWndFruitSellItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            base.initWnd();
        }
        
        protected override void _onShowWnd()
        {
           if (_m_wLeftFruitItem != null)
           {
               _m_wLeftFruitItem.showWnd();
           }
           
           // Bound on each show and unbound on each hide, so a hidden row ignores clicks.
           MGUtil.combineBtnClick(btn_add, _onBtnAddClick);
           MGUtil.combineBtnClick(btn_reduce, _onBtnReduceClick);
        }

        protected override void _onHideWnd()
        {
            if (_m_wLeftFruitItem != null)
            {
                _m_wLeftFruitItem.hideWnd();
            }
            
            ALPackage.ALUGUICommon.uncombineBtnClick(btn_add, _onBtnAddClick);
            ALPackage.ALUGUICommon.uncombineBtnClick(btn_reduce, _onBtnReduceClick);
        }

        protected override void _onReset()
        {
            if (_m_wLeftFruitItem != null)
            {
                _m_wLeftFruitItem.resetWnd();
            }
            _m_iFruitInfo = null;
            _m_iCommonItem = null;
            
            _m_iCurSelectNum = 0;

            // With the handler cleared, a reset row reports to nothing until a new handler is
            // attached.
            this.onSellNumChg = null;
        }
        
        protected override void _onDiscard()
        {
            if (_m_wLeftFruitItem != null)
            {
                _m_wLeftFruitItem.discard();
            }
            _m_wLeftFruitItem = null;
            
            _m_iFruitInfo = null;
            _m_iCommonItem = null;
            
            this.onSellNumChg = null;
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            
            goItem = wnd.GetSingleProperty("goItem") as GameObject;
            leftFruitItemMono = wnd.GetSingleProperty("leftFruitItemMono") as GGUIMonoCommonItem;
            txtSellMoney = wnd.GetSingleProperty("txtSellMoney") as TextEx;
            txtSellNum = wnd.GetSingleProperty("txtSellNum") as TextEx;
            slider = wnd.GetSingleProperty("slider") as Slider;
            btn_reduce = wnd.GetSingleProperty("btn_reduce") as GameObject;
            btn_add = wnd.GetSingleProperty("btn_add") as GameObject;
            
            hasSellNumShow = (GameObject[])wnd.GetMultipleProperty("hasSellNumShow", typeof(GameObject));

            if (leftFruitItemMono != null)
            {
                _m_wLeftFruitItem = new GGUIWndCommonItem(leftFruitItemMono);
            }
            
            _m_iCurSelectNum = 0;

            this.onSellNumChg = null;
        }

        public void setData(FruitInfo _fruitInfo)
        {
            // The info is stored even when the count is not positive, so fruitId follows the new
            // fruit while the display stays as it was.
            _m_iFruitInfo = _fruitInfo;
            
            if (_m_iFruitInfo == null || _m_iFruitInfo.num <= 0)
            {
                return;
            }

            GeneralFruitsInfoRefObj fruitRef = _m_iFruitInfo.fruitsInfo;
            if (fruitRef == null)
            {
                return;
            }
            _m_iCommonItem = fruitRef.common_item;
            
            if (null == _m_iCommonItem)
            {
                return;
            }
            
            // Sets the range to the owned count and zeroes the slider and selection without firing
            // onSellNumChg, so a caller keeping a running total must subtract the old selection
            // first.
            _setSliderMax();
            
            _refreshWnd();
        }

        
        private void _refreshWnd()
        {
            if (null == _m_iCommonItem)
            {
                return;
            }
            
            if (_m_wLeftFruitItem != null)
            {
                _m_wLeftFruitItem.setItemInfo(_m_iCommonItem.itemType, _m_iCommonItem.itemId, _m_iFruitInfo.num);
            }
            
            _refreshSellFruitWnd();
        }
        
        private void _refreshSellFruitWnd()
        {
            if (null == _m_iCommonItem)
            {
                return;
            }
            
            // Shows selected over owned, for example 3/10.
            ALPackage.ALUGUICommon.setLabelTxt(txtSellNum, string.Format("{0}/{1}", _m_iCurSelectNum,_m_iFruitInfo.num));
            
            //输入0不予出售
            if(_m_iCurSelectNum <= 0)
            {
                ALPackage.ALUGUICommon.setGameObjEnable(hasSellNumShow, false);
                return;
            }
			
            ALPackage.ALUGUICommon.setGameObjEnable(hasSellNumShow, true);
            // The sell money shown equals the selected count, so 3 selected shows 3.
            ALPackage.ALUGUICommon.setLabelTxt(txtSellMoney, _m_iCurSelectNum);
        }

        private void _setSliderMax()
        {
            slider.minValue = 0;
            slider.maxValue = _m_iFruitInfo == null ? 0 : _m_iFruitInfo.num;

            slider.value = 0;
            _m_iCurSelectNum = 0;
        }
        
        public void _onSliderValueChg(float _value)
        {
            // Values at or below zero become 0 and push the slider back to 0; other values are
            // truncated, so 2.7 becomes 2.
            var iTargetVale = 0;
            if (_value <= 0)
            {
                slider.value = 0;
            }
            else
            {
                iTargetVale = (int)_value;
            }
            
            if (onSellNumChg != null)
            {
                // The handler runs while the old count is still stored, which lets the selling
                // window apply only the difference.
                onSellNumChg(_m_iCurSelectNum, iTargetVale);
            }
            _m_iCurSelectNum = iTargetVale;
            _refreshSellFruitWnd();
        }
        
        private void _onBtnReduceClick(GameObject _go)
        {
            if (_m_iCurSelectNum <= 0)
            {
                return;
            }
            // Only the slider moves here; the selection changes when the owning window's polling
            // sees the new slider value.
            this.slider.value = _m_iCurSelectNum - 1;
        }

        private void _onBtnAddClick(GameObject _go)
        {
                   
            if (_m_iFruitInfo == null)
            {
                return;
            }

            // Stops at the owned count, which matches the slider maximum.
            if (_m_iCurSelectNum >= _m_iFruitInfo.num)
            {
                return;
            }
            this.slider.value = _m_iCurSelectNum + 1;
        }
    }
}
