/*
 * Shows a timed notice. The custom parameter must be a List<object> holding a description string
 * and an Action. The text is displayed, and after closeTime, if the window is still shown, the
 * last queue node is force-closed and the action runs. Hiding, discarding or pressing back also
 * runs the action, and each of those clears it afterwards.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Creates the notice window for the given asset, object name and layer.
    /// </summary>
    public class GUIWndIntimacyMakeBraceletOver_Factory : ICustomWndFactory{
	    public NPGGUIWndCustom createWnd(string _assetPath,string _objName,EALUIWndLayer _layer)
	    {
		    return new GUIWndIntimacyMakeBraceletOver(_assetPath,_objName,_layer);
	    }
    }

    /// <summary>
    /// 打造结束提示GUI，显示描述后在指定时间自动关闭窗口
    /// </summary>
    public class GUIWndIntimacyMakeBraceletOver : NPGGUIWndCustom
    {
        public TextEx txtContent;
        public float closeTime;
        private Action _m_aAction;
		
        private string _m_sDesc;
		
        public GUIWndIntimacyMakeBraceletOver(string _monoAssetPath,string _monoObjName,EALUIWndLayer _layer = EALUIWndLayer.ELNormal) : base(_monoAssetPath,_monoObjName,_layer)
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            _setParam(_customParam);
            _refreshWnd();
        }

        /// <summary>
        /// Runs the pending callback once and clears it, so this path cannot call it again.
        /// </summary>
        protected override void _onHideWndMG()
        {
            if(_m_aAction != null)
                _m_aAction();
            _m_aAction = null;
        }

        protected override void _onReset()
        {
        }

        protected override void _onDiscard()
        {
            if(_m_aAction != null)
                _m_aAction();
            _m_aAction = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            txtContent = wnd.GetSingleProperty("txtContent") as TextEx;
            closeTime = wnd.GetSingleFloatProperty("closeTime");
        }

        protected override void _afterClickBackBtn()
        {
            if(_m_aAction != null)
                _m_aAction();
            _m_aAction = null;
        }

        /// <summary>
        /// A missing list, or one with fewer than two items, leaves the previous description and
        /// action in place.
        /// </summary>
        private void _setParam(object _customParam)
        {
            if(_customParam == null)
                return;
            var _paramList = _customParam as List<object>;
            if(_paramList == null || _paramList.Count < 2)
                return;
            _m_sDesc = (string) _paramList[0];
            _m_aAction = (Action) _paramList[1];
        }
        
        private void _refreshWnd()
        {
            if (wnd == null)
                return;
            ALUGUICommon.setLabelTxt(txtContent, _m_sDesc);
            // Scheduled with closeTime as the delay. If the window was already hidden, the
            // callback does nothing.
            MGTask.doInUpdate(() =>
            {
                if (isShow)
                {
                    NPGUIQueueMgr.instance.forceCloseLastNode();
                    if(_m_aAction != null)
                        _m_aAction();
                }
			
            },closeTime);
        }
    }
}
