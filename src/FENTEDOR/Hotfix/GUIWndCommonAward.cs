/*
 * A popup that shows one awarded item together with its name, a score line and a reminder text.
 * The skin's labels and item slot are bound once, when initialisation completes. Each show reads a
 * three-entry parameter list into fields and then redraws from them. The item slot window is
 * discarded along with the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class GUIWndCommonAward : NPGGUIWndCustom
    {
        public TextEx texName;
        public TextEx texScore;
        public TextEx texRemind;
        public GGUIMonoCommonItem monoCommonItem;

        private GGUIWndCommonItem _m_wItem;
        private Common.Common_ItemInfo _m_cCommonItem;
        private Int64 _m_lScore;
        private String _m_sRemind;

        public GUIWndCommonAward(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.EUWL_5) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            // Parameters are stored before the redraw, so a null parameter redraws with whatever
            // the previous show left in the fields.
            _setParam(_customParam);
            _refreshWnd();
        }

        protected override void _onHideWndMG()
        {
            
        }

        protected override void _onReset()
        {
            
        }

        protected override void _onDiscard()
        {
            if (null != _m_wItem)
            {
                _m_wItem.discard();
            }
            _m_wItem = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            texName = base.wnd.GetSingleProperty("texName") as TextEx;
            texScore = base.wnd.GetSingleProperty("texScore") as TextEx;
            texRemind = base.wnd.GetSingleProperty("texRemind") as TextEx;
            monoCommonItem = base.wnd.GetSingleProperty("monoCommonItem") as GGUIMonoCommonItem;
            _m_wItem = new GGUIWndCommonItem(monoCommonItem);
        }

        private void _setParam(object _customParam)
        {
            if (null == _customParam)
                return;
            var _paramList = _customParam as List<object>;
            // Expected order is item info, then the score, then the reminder string; the score is
            // unboxed directly, so it must be boxed as Int64 rather than int.
            _m_cCommonItem = _paramList[0] as Common.Common_ItemInfo;
            _m_lScore = (Int64)_paramList[1];
            _m_sRemind = (String)_paramList[2];
        }

        private void _refreshWnd()
        {
            // Without item info or a bound item slot nothing is updated, and that includes the
            // score and reminder labels.
            if (null == _m_cCommonItem || null == _m_wItem)
                return;
            ItemShowData _itemData = new ItemShowData((CommonEnum.EItemType)_m_cCommonItem.getItemType(), _m_cCommonItem.getSubId(), _m_cCommonItem.getCount());
            _m_wItem.setItemInfo(_itemData);
            ALUGUICommon.setLabelTxt(texName, NPGCommon.getItemName((CommonEnum.EItemType)_m_cCommonItem.getItemType(), _m_cCommonItem.getSubId()));
            ALUGUICommon.setLabelTxt(texScore, WCGSingleton<TextTranslate>.instance.getLanguage("#1_score", _m_lScore));
            ALUGUICommon.setLabelTxt(texRemind, _m_sRemind);
        }
    }
}
