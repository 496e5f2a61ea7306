/*
 * Wraps one reward row, which is a common item display plus a percentage label, filled by setInfo
 * from the basic reward window.
 */
using ALPackage;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndPuzzleBasicRewardItem: NPGGUISubWndCustom
    {
        public GGUIMonoCommonItem goCommonItem;
        public GameObject goItem;
        public TextEx txtPer;
        
        private GGUIWndCommonItem _m_wItemWnd;
        
        public GUIWndPuzzleBasicRewardItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            // Initialises inside the constructor, so the properties and the item wrapper exist as
            // soon as the row is constructed.
            this.initWnd();
        }

        protected override void _onShowWnd()
        {
            
        }

        protected override void _onHideWnd()
        {
            
        }

        protected override void _onReset()
        {
            if (null != _m_wItemWnd)
            {
                this._m_wItemWnd.resetWnd();
            }
        }

        protected override void _onDiscard()
        {
            if (null != _m_wItemWnd)
            {
                this._m_wItemWnd.discard();
            }
            _m_wItemWnd = null;
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            this.goCommonItem = this.wnd.GetSingleProperty("goCommonItem") as GGUIMonoCommonItem;
            this.goItem = this.wnd.GetSingleProperty("goItem") as GameObject;
            this.txtPer = this.wnd.GetSingleProperty("txtPer") as TextEx;
            // The wrapper is built only when the skin exposes goCommonItem, and every later use
            // checks it for null.
            if (null!=goCommonItem)
            {
                _m_wItemWnd = new GGUIWndCommonItem(goCommonItem);
            }
        }

        public void setInfo(CommonCostItem _commonCostItem,float _per)
        {
            // A null item leaves the row untouched, including its old percentage text.
            if (null == _commonCostItem)
            {
                return;
            }

            if (null != _m_wItemWnd)
            {
                _m_wItemWnd.showWnd();
                _m_wItemWnd.setItemInfo(_commonCostItem);
            }
            // Multiplies the share by 100 and appends %, so 0.25 gives 25%. A share of 1/3 prints
            // all of the float's digits.
            ALUGUICommon.setLabelTxt(txtPer,(_per * 100) + "%");
        }
    }
}
