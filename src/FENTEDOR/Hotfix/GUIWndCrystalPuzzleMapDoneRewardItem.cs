/*
 * Draws one selectable option row in the map-clear reward picker. The owning window passes a cost
 * item through setInfo and the selection state through setIsSelect, and each call redraws the item
 * widget and the selected-state objects through _refresh. A click does not change the row itself;
 * it passes this row to the OnClickItem callback, and the owner decides what becomes selected.
 */
using System;
using UnityEngine;
using ALPackage;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using WCGTool;
using FENTEDOR;
using Hotfix;


namespace FENTEDOR.Hotfix
{
    // 魔晶地图通关奖励领取 -- 一格
    public class GUIWndCrystalPuzzleMapDoneRewardItem : NPGGUISubWndCustom
    {
        /// <summary>
        /// Skin slot for the item widget; _m_wItemWnd is built over it when present.
        /// </summary>
        public GGUIMonoCommonItem goCommonItem;// 显示Item

        public UnityEngine.GameObject btnSelect;
        public UnityEngine.GameObject goItem;




        public UnityEngine.GameObject[] goNotSelectShow;
        /// <summary>
        /// Objects bound from a multi-value skin property, switched on and off together by
        /// _refresh.
        /// </summary>
        public UnityEngine.GameObject[] goSelectShow;







        /// <summary>
        /// Item shown by the row. While it is null, _refresh draws nothing.
        /// </summary>
        private CommonCostItem _m_commonCostItem;
        private GGUIWndCommonItem _m_wItemWnd;



        /// <summary>
        /// Click callback that init and discard set to null and that the owner assigns before use.
        /// </summary>
        private System.Action<GUIWndCrystalPuzzleMapDoneRewardItem> _m_onClickItem;
        private bool _m_isSelect = false;// 是否点击选取了这个
        private bool _m_isNotSelect = false;// 没有选择





        /// <summary>
        /// Exposes the raw delegate, so assigning replaces every subscriber while += adds one more.
        /// </summary>
        public System.Action<GUIWndCrystalPuzzleMapDoneRewardItem> OnClickItem
        {
            get
            {
                return _m_onClickItem;
            }
            set
            {
                _m_onClickItem = value;
            }
        }


        /// <summary>
        /// Setting IsSelect stores the flag without redrawing, whereas setIsSelect also redraws.
        /// </summary>
        public bool IsSelect
        {
            get
            {
                return _m_isSelect;
            }
            set
            {
                _m_isSelect = value;
            }
        }




        public bool IsNotSelect
        {
            get
            {
                return _m_isNotSelect;
            }
            set
            {
                _m_isNotSelect = value;
            }
        }




        public GUIWndCrystalPuzzleMapDoneRewardItem(CustomUI.GUIMonoSkin _wnd)
            : base(_wnd)
        {
            initWnd();
        }





        /////////////////////////////////// 继承方法 ////////////////////////////////////////////////
        protected override void _onShowWnd()
        {
            _refresh();
        }

        protected override void _onHideWnd()
        {

        }


        protected override void _onReset()
        {
            if (_m_wItemWnd != null)
            {
                _m_wItemWnd.resetWnd();
            }
        }

        protected override void _onDiscard()
        {
            if (_m_wItemWnd != null)
            {
                _m_wItemWnd.discard();
            }

            _m_wItemWnd = null;
            _m_onClickItem = null;
        }



        protected override void _onWndInitDone()
        {
            base._onWndInitDone();


            this.goCommonItem = base.wnd.GetSingleProperty("goCommonItem") as GGUIMonoCommonItem;
            this.btnSelect = base.wnd.GetSingleProperty("btnSelect") as GameObject;
            this.goItem = base.wnd.GetSingleProperty("goItem") as GameObject;



            this.goNotSelectShow = (base.wnd.GetMultipleProperty("goNotSelectShow", typeof(GameObject))) as GameObject[];
            this.goSelectShow = (base.wnd.GetMultipleProperty("goSelectShow", typeof(GameObject))) as GameObject[];






            // Cleared at init so no callback exists until the owner assigns one.
            _m_onClickItem = null;




            MGUtil.combineBtnClick(btnSelect, _onClickSelect);



            if (null != this.goCommonItem)
            {
                _m_wItemWnd = new GGUIWndCommonItem(this.goCommonItem);
            }
        }
        /////////////////////////////////// 继承方法 ////////////////////////////////////////////////






        private void _onClickSelect(GameObject _go)
        {
            // A click with no callback assigned is ignored.
            if (_m_onClickItem != null)
            {
                _m_onClickItem(this);
            }
        }



        private void _refresh()
        {
            // Before setInfo nothing is drawn, including the selection, so setIsSelect on a fresh
            // row only stores the flag.
            if (_m_commonCostItem == null)
            {
                return;
            }


            if (_m_wItemWnd != null)
            {
                _m_wItemWnd.showWnd();
                _m_wItemWnd.setItemInfo(_m_commonCostItem, null);
            }



            // Turns every object in goSelectShow on or off together according to the flag.
            ALUGUICommon.setGameObjEnable(goSelectShow, _m_isSelect);
        }





        public void setInfo(CommonCostItem _commonCostItem)
        {
            // A null item is ignored and the previous item is kept.
            if (_commonCostItem == null)
            {
                return;
            }

            _m_commonCostItem = _commonCostItem;
            _refresh();
        }




        public void setIsSelect(bool _setIsSelect)
        {

            // Stores the flag and then redraws, which is how the owner's single-selection rule
            // becomes visible.
            _m_isSelect = _setIsSelect;
            _refresh();
        }



        public void setIsNotSelect(bool _setIsNotSelect)
        {
            _m_isNotSelect = _setIsNotSelect;
            _refresh();
        }


    }//END class.
} //END namespace
