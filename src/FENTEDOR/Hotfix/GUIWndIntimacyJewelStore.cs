/*
 * A store pop-up for the intimacy activity whose only behaviour is event tracking. Showing it
 * sends an INTIMACY_BUY step report and hiding it sends INTIMACY_BUY_CLOSE, each with a
 * descriptive text. Reset, discard and refresh do nothing, and init only runs the base setup.
 */
using UnityEngine;
using ALPackage;

namespace FENTEDOR.Hotfix
{
	public class GUIWndIntimacyJewelStore_Factory : ICustomWndFactory
	{
		public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
		{
			return new GUIWndIntimacyJewelStore(_assetPath, _objName, _layer);
		}
	}

    public class GUIWndIntimacyJewelStore : NPGGUIWndCustom
    {
		public GUIWndIntimacyJewelStore(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.POP_WND_1) :
		base(_monoAssetPath, _monoObjName, _layer)
		{

		}

		protected override void _onShowWnd(object _customParam)
		{
			EvenTrackingListener.instance.sendStepReport(HotFixEvenConst.INTIMACY_BUY, "妙语连珠活动购买宝珠窗口", true);
		}
		

		protected override void _onHideWndMG()
		{
			EvenTrackingListener.instance.sendStepReport(HotFixEvenConst.INTIMACY_BUY_CLOSE, "妙语连珠活动购买宝珠窗口退出", true);
        }

		protected override void _onReset()
		{
		}

		protected override void _onDiscard()
		{
		}

		protected override void _onWndInitDoneMG()
		{
			base._onWndInitDoneMG();
		}

		private void _refreshWnd()
		{
		}
    }
}
