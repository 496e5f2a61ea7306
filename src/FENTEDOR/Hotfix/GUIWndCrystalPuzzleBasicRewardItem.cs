/*
 * Wraps one reward row around a common item display. The constructor runs initWnd, so the skin
 * fields are bound and the inner GGUIWndCommonItem is built before the row is used. Reset and
 * discard pass through to that inner window, and setInfo shows it and fills it from a
 * CommonCostItem.
 */
using ALPackage;
using UnityEngine;
using MG.CustomUI;
using UnityEngine.UI;
using Hotfix;

namespace FENTEDOR.Hotfix
{
	public class GUIWndCrystalPuzzleBasicRewardItem : NPGGUISubWndCustom
	{
		// GUIMonoSkin 自动绑定(修改后重新生成会自动更新)
		public GGUIMonoCommonItem goCommonItem;
		public GameObject goItem;

		private GGUIWndCommonItem _m_wItemWnd;
		public GUIWndCrystalPuzzleBasicRewardItem(GUIMonoSkin _wnd):base(_wnd)
		{
			initWnd();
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
                _m_wItemWnd.resetWnd();
        }

		protected override void _onDiscard()
		{
            if (null != _m_wItemWnd)
                _m_wItemWnd.discard();
            _m_wItemWnd = null;
        }

		protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            goCommonItem = this.wnd.GetSingleProperty("goCommonItem") as GGUIMonoCommonItem;
			goItem = this.wnd.GetSingleProperty("goItem") as GameObject;

            // No inner window exists when the skin lacks goCommonItem, so every later use checks
            // for null.
            if (null != goCommonItem)
                _m_wItemWnd = new GGUIWndCommonItem(goCommonItem);
        }

		public void setInfo(CommonCostItem _commonCostItem,float _per)
		{
			if (_commonCostItem == null)
			{
				return;
			}

            if (null != _m_wItemWnd)
            {
                _m_wItemWnd.showWnd();
                _m_wItemWnd.setItemInfo(_commonCostItem, null);
            }
                
		}

    }



}
