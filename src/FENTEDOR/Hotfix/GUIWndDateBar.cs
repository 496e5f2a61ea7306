/*
 * Shows one selectable date row: a year-month-day label, an index chosen by the caller, and two
 * groups of objects that are switched for the selected and unselected states. A click does not
 * change the selection. It only sends a message that carries this bar, and the receiver can read
 * barIndex and call setSelect on the bars.
 */
using System;
using ALPackage;
using UnityEngine;
using FENTEDOR.CustomUI;

using Hotfix.HotfixCommon;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndDateBar : NPGGUISubWndCustom
    {
        public TextEx txtDateTime;
        public GameObject btnSelect;
        public GameObject[] listSelectedShow;
        public GameObject[] listUnselectedShow;

        private bool _m_bIsSelected;

        private int _m_iBarIndex;

        public int barIndex
        {
            get
            {
                return this._m_iBarIndex;
            }
        }


        public GUIWndDateBar(GUIMonoSkin _wnd) : base(_wnd)
        {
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
        }
        protected override void _onDiscard()
        {
        }
        protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            this.txtDateTime = (base.wnd.GetSingleProperty("txtDateTime") as TextEx);
            this.btnSelect = (base.wnd.GetSingleProperty("btnSelect") as GameObject);
            // Both groups are arrays taken from multiple-value skin properties, so any number of
            // objects can mark each state.
            this.listSelectedShow = (base.wnd.GetMultipleProperty("listSelectedShow", typeof(GameObject)) as GameObject[]);
            this.listUnselectedShow = (base.wnd.GetMultipleProperty("listUnselectedShow", typeof(GameObject)) as GameObject[]);

            MGUtil.combineBtnClick(btnSelect, _onBtnSelectClick);

            _m_bIsSelected = false;
        }

        /// <summary>
        /// The index is stored as given and is only read back through barIndex.
        /// </summary>
        public void setShowData(int _year, int _month, int _day, int _index)
        {
            _m_iBarIndex = _index;
            ALUGUICommon.setLabelTxt(txtDateTime, TimeUtil.getStringYMD(_year, _month, _day));
        }

        //true선택, false선택아님
        public void setSelect(bool _isSelected)
        {
            this._m_bIsSelected = _isSelected;
            // For example, setSelect(true) turns every listUnselectedShow object off and every
            // listSelectedShow object on; false does the reverse.
            if (!_isSelected)
            {
                ALUGUICommon.setGameObjEnable(listSelectedShow, false);
                ALUGUICommon.setGameObjEnable(listUnselectedShow, true);
            }
            else
            {
                ALUGUICommon.setGameObjEnable(listUnselectedShow, false);
                ALUGUICommon.setGameObjEnable(listSelectedShow, true);
            }
        }
        private void _onBtnSelectClick(GameObject _noUse)
        {
            // The message payload is an object array whose single element is this bar.
            ALMsgSys.SendMsg(HotfixMsgType.TameHorse_Record_Data_Bar_Click, new System.Object[] { this });
        }
    }
}
