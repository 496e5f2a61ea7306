/*
 * One platter entry in the list: it shows the platter name, icon, remaining daily makes, reward
 * preview and a can-make marker, and hands clicks to whatever callback the owner set in
 * OnClickItem. setInfo stores the exchange info and index that the owning window reads back
 * through its properties. refreshNum rescales the reward preview by a multiplier. While shown, the
 * entry listens for fruit-info changes to update the can-make marker, and it stops listening on
 * hide.
 */
using ALPackage;
using FENTEDOR.CustomUI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndFruitPlatterItem : NPGGUISubWndCustom
    {
        public TextEx name;//名称
        public GUIMonoRawImage fruitPlatterIcon;//图标
        public GUIMonoSkin monoFruitItemContainer;//奖励物品
        public GameObject goItem;
        public GameObject btnSelect;//选择按钮
        public GameObject canMakeShow;//可制作提示
        public TextEx limitCount;//制作限制
        private GGuiWndTexture _m_wFruitPlatterIconWnd;
        private GUIWndCommonItemContainer _m_fruitItemContainer;
        private List<ItemShowData> _m_showList;
        /// <summary>
        /// Position among the owner's entries, starting at 1, set by setInfo; the owner uses it as
        /// the sibling index for the make bar.
        /// </summary>
        private int _m_Index;
        public int Index => _m_Index;

        private FruitPlateExchangeInfo _m_fruitPlateExchangeInfo;
        public FruitPlateExchangeInfo fruitPlateExchangeInfo => _m_fruitPlateExchangeInfo;

        System.Action<GUIWndFruitPlatterItem> _m_onClickItem = null;
        public System.Action<GUIWndFruitPlatterItem> OnClickItem
        {
            get { return _m_onClickItem; }
            set { _m_onClickItem = value; }
        }
        public GUIWndFruitPlatterItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            initWnd();
        }
        /// <summary>
        /// Registered on each show and removed in _onHideWnd; pooled entries are shown and hidden
        /// repeatedly, so both sides must stay in place.
        /// </summary>
        protected override void _onShowWnd()
        {
            ALMsgSys.RegisterMsg((int)EMsgFruitId.em_msg_fruit_info_change, _onFruitInfoChange);
        }

        /// <summary>
        /// Only the texture is released here; the texture wrapper and container are kept for reuse
        /// and fully discarded in _onDiscard.
        /// </summary>
        protected override void _onHideWnd()
        {
            if (_m_wFruitPlatterIconWnd != null)
            {
                _m_wFruitPlatterIconWnd.discardTexture();
            }
            if(_m_fruitItemContainer != null)
            {
                _m_fruitItemContainer.hideWnd();
            }
            ALMsgSys.UnregisterMsg((int)EMsgFruitId.em_msg_fruit_info_change, _onFruitInfoChange);
        }

        protected override void _onReset()
        {
            if (_m_wFruitPlatterIconWnd != null)
            {
                _m_wFruitPlatterIconWnd.discardTexture();
            }
            if (_m_fruitItemContainer != null)
            {
                _m_fruitItemContainer.resetWnd();
            }
        }

        protected override void _onDiscard()
        {
            if (_m_wFruitPlatterIconWnd != null)
            {
                _m_wFruitPlatterIconWnd.discard();
            }
            _m_wFruitPlatterIconWnd = null;
            if (_m_fruitItemContainer != null)
            {
                _m_fruitItemContainer.discard();
            }
            _m_fruitItemContainer = null;
            ALUGUICommon.uncombineBtnClick(btnSelect, _onClickSelect);
        }

        /// <summary>
        /// Wrapper objects are created only for the properties that are found, and the methods
        /// below check them for null before use.
        /// </summary>
        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            if (wnd == null)
            {
                return;
            }
            name = wnd.GetSingleProperty("name") as TextEx;
            fruitPlatterIcon = wnd.GetSingleProperty("fruitPlatterIcon") as GUIMonoRawImage;
            monoFruitItemContainer = wnd.GetSingleProperty("monoFruitItemContainer") as GUIMonoSkin;
            goItem = wnd.GetSingleProperty("goItem") as GameObject;
            btnSelect = wnd.GetSingleProperty("btnSelect") as GameObject;
            canMakeShow = wnd.GetSingleProperty("canMakeShow") as GameObject;
            limitCount = wnd.GetSingleProperty("limitCount") as TextEx;

            if (fruitPlatterIcon != null)
            {
                _m_wFruitPlatterIconWnd = new GGuiWndTexture(fruitPlatterIcon);
            }
            if(monoFruitItemContainer != null)
            {
                _m_fruitItemContainer = new GUIWndCommonItemContainer(monoFruitItemContainer);
            }
            MGUtil.combineBtnClick(btnSelect, _onClickSelect);
        }
        public void setInfo(FruitPlateExchangeInfo _fruitPlateExchangeInfo,int _index)
        {
            // With null info or platter config the method returns before storing anything, so the
            // entry keeps its previous data.
            if(_fruitPlateExchangeInfo == null || _fruitPlateExchangeInfo.freshFruitPlatter == null)
            {
                return;
            }
            _m_fruitPlateExchangeInfo = _fruitPlateExchangeInfo;
            _m_Index = _index;
            ALUGUICommon.setLabelTxt(name, WCGSingleton<TextTranslate>.instance.getLanguage(_fruitPlateExchangeInfo.freshFruitPlatter.name));
            // The remaining count is daily_make_limit minus exchangeCount; with a limit of 5 and 2
            // exchanges, 3 and 5 are passed to the text.
            ALUGUICommon.setLabelTxt(limitCount,WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_FruitsMakeTime_desc"
                ,_fruitPlateExchangeInfo.freshFruitPlatter.daily_make_limit - _fruitPlateExchangeInfo.exchangeCount
                ,_fruitPlateExchangeInfo.freshFruitPlatter.daily_make_limit));
            if (_m_wFruitPlatterIconWnd != null && _fruitPlateExchangeInfo.freshFruitPlatter != null)
            {
                _m_wFruitPlatterIconWnd.showWnd();
                _m_wFruitPlatterIconWnd.setTexture(_fruitPlateExchangeInfo.freshFruitPlatter.tex_icon);
            }
            if(_m_fruitItemContainer != null)
            {
                // The reward preview comes from the reward config by reward_id and is kept in
                // _m_showList so refreshNum can rescale it; if no config is found, the previous
                // list stays.
                RewardRefObj refObj = GRefdataCoreMgr.instance.rewardMap.getRef(_fruitPlateExchangeInfo.freshFruitPlatter.reward_id);
                if(refObj != null)
                {
                    _m_showList = refObj.getPreviewItemList();
                    _m_fruitItemContainer.setShowData(_m_showList);
                    _m_fruitItemContainer.showWnd();
                }
            }
            // The marker shows only when getMakeMaxNum is above zero.
            ALUGUICommon.setGameObjEnable(canMakeShow,_fruitPlateExchangeInfo.getMakeMaxNum()>0);
        }

        /// <summary>
        /// Recomputes the remaining-makes label and can-make marker from the stored info's
        /// exchangeCount.
        /// </summary>
        public void RefreshExchangeCount(int _exchangeCount)
        {
            if(_m_fruitPlateExchangeInfo == null)
            {
                return;
            }
            if(_m_fruitPlateExchangeInfo.freshFruitPlatter != null)
            {
                ALUGUICommon.setLabelTxt(limitCount,WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_FruitsMakeTime_desc"
                    ,_m_fruitPlateExchangeInfo.freshFruitPlatter.daily_make_limit - _m_fruitPlateExchangeInfo.exchangeCount
                    ,_m_fruitPlateExchangeInfo.freshFruitPlatter.daily_make_limit));
            }            
            ALUGUICommon.setGameObjEnable(canMakeShow, _m_fruitPlateExchangeInfo.getMakeMaxNum() > 0);
        }
        private void _onClickSelect(GameObject _go)
        {
            if(_m_onClickItem != null)
            {
                _m_onClickItem.Invoke(this);
            }
        }
        private void _onFruitInfoChange(params object[] _params)
        {
            if(_m_fruitPlateExchangeInfo != null)
            {
                ALUGUICommon.setGameObjEnable(canMakeShow, _m_fruitPlateExchangeInfo.getMakeMaxNum() > 0);
            }
        }

        /// <summary>
        /// Passes the stored preview list with a multiplier to the container; the owner passes 1 to
        /// reset and the bar's value when it changes.
        /// </summary>
        public void refreshNum(int _value)
        {
			if (_m_fruitItemContainer != null)
			{
                _m_fruitItemContainer.refreshCount(_m_showList, _value);
            }            
        }
    }
}
