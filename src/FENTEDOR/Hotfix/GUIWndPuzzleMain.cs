/*
 * Hosts the puzzle activity screen with a vip tab and a crystal tab. Each tab is backed by a page
 * window that is loaded into transParent on first selection and is only shown or hidden after
 * that. On show it uses both activities' statuses to decide whether the tab bar is visible and
 * which tab to pick, requests the crack log and redraws the log list. It may also queue an
 * end-of-activity tip and a first-visit info window. The PUZZLE_REQUEST_CUBEINFO message redraws
 * the log while the screen is shown.
 */
using Hotfix;
using UnityEngine;
using System.Collections.Generic;
using ALPackage;
using FENTEDOR.CustomUI;

namespace FENTEDOR.Hotfix
{
	//碎片活动主界面
	public class GUIWndPuzzleMain_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd( string _assetPath, string _objName, ALPackage.EALUIWndLayer _layer)
        {
            return new GUIWndPuzzleMain(_assetPath, _objName, _layer);
        }
    }
    
	public class GUIWndPuzzleMain : NPGGUIWndCustom
	{	
		public RectTransform transParent;
		public GGUIMonoHeroDrawCardReportListScroll monoReport;
		public GameObject noReportShow;

		public GameObject goTabShow;
		/// <summary>
		/// This array must hold one entry per EPuzzleTabType value, in enum order, because entry i
		/// becomes the tab for (EPuzzleTabType)i. If the counts differ, an error is logged and no
		/// tabs are created.
		/// </summary>
		public GGUIMonoCommonTab[] monoTabList;

		/// <summary>
		/// vip and crystal are passed as the object-name argument beside the asset path when the
		/// two page windows are built. If either is null or empty, that page is never shown.
		/// </summary>
		public string vip;
		public string crystal;
		
		private GUIWndPuzzleVIPPage _m_PuzzleVIPPage;
		private GUIWndCrystalPuzzleCrystalPage _m_PuzzleCrystalPage;
		// tab
		private List<GUIPuzzleTypeTab> _m_lTabWndList;

		private GUIPuzzleTypeTab _m_wSelectTabWnd = null;
		/// <summary>
		/// This starts as vip and changes only when a tab is actually selected. getShowParam
		/// returns it.
		/// </summary>
		private EPuzzleTabType _m_eCurTab = EPuzzleTabType.vip;
        private GGUIWndHeroDrawCardReportListScroll _m_heroDrawCardReportListScroll;

        public GUIWndPuzzleMain( string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.SERVER )
			: base(_monoAssetPath, _monoObjName, _layer)
		{
		}
		
		protected override void _onShowWnd( object _customParam)
		{
			ALMsgSys.RegisterMsg(MsgEvent.PUZZLE_REQUEST_CUBEINFO, _showNewestReport);
			
			//判断是否有活动在开启
			CommonActivityInfo _activityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo((long)eCommonActivityType.PuzzleActivity);
			CommonActivityInfo _crystalActivityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo((long)eCommonActivityType.PuzzleCrystal);
			//判断是否有活动在开启
			if ( _activityInfo == null || 
			     _activityInfo.ActivityStatus == EActivityStatus.NONE ||
				 _activityInfo.ActivityStatus == EActivityStatus.END ||
				 _activityInfo.ActivityStatus == EActivityStatus.PREPARE ||
				 _crystalActivityInfo == null || 
			     _crystalActivityInfo.ActivityStatus == EActivityStatus.NONE ||
				 _crystalActivityInfo.ActivityStatus == EActivityStatus.END ||
				 _crystalActivityInfo.ActivityStatus == EActivityStatus.PREPARE)
			{
                //如果当前选中的是主界面
                if (_m_wSelectTabWnd != null)
                {
                    _m_wSelectTabWnd.setSelected(false, false);
                    _m_wSelectTabWnd = null;
                }
                ALUGUICommon.setGameObjEnable(goTabShow, false);
            }
            else
            {
                ALUGUICommon.setGameObjEnable(goTabShow, true);
            }

			// With no selection, crystal is preferred when its activity is START or AWARD, and vip
			// is used otherwise. _onTabSelect can still refuse that tab and leave nothing
			// selected. A selection kept from an earlier show only has its page redisplayed.
			if (_m_wSelectTabWnd == null)
			{
                if (_crystalActivityInfo != null)
                {
                    //如果碎片水晶活动在进行中或领奖阶段，就默认显示crystal活动
                    if( _crystalActivityInfo.ActivityStatus == EActivityStatus.START || _crystalActivityInfo.ActivityStatus == EActivityStatus.AWARD)
                    {
                        _m_eCurTab = EPuzzleTabType.crystal;
                        _selectTab(_m_eCurTab);
                    }
                    else
                    {
                        _m_eCurTab = EPuzzleTabType.vip;
                        _selectTab(_m_eCurTab);
                    }
                }
                else
                {
                    _m_eCurTab = EPuzzleTabType.vip;
                    _selectTab(_m_eCurTab);
                }

            }
            else
            {
				_refreshTabView(_m_wSelectTabWnd.tabType);

			}
			//请求碎片记录
			ModelUtil.puzzleComponent.ReqPuzzleCrackLog();
			_showNewestReport(null);
			//如果活动也在即将结束 并且宝箱大于0  则弹出结束提示
			if ((_activityInfo != null && _activityInfo.timeToEnd - (long)Time.realtimeSinceStartup <= HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.left_end_tip_time
                 && ModelUtil.puzzleComponent.getBoxCount() > 0) ||
			    (_crystalActivityInfo != null && _crystalActivityInfo.timeToEnd - (long)Time.realtimeSinceStartup <= HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.left_end_tip_time
				                             && ModelUtil.crystalPuzzleComponent.getBoxCount() > 0))
			{
				NPGUIQueueMgr.instance.AddNode(
					new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d", "win_puzzle_activity_end_tip", EALUIWndLayer.MSG));
			}
			//第一次打开碎片界面时提示
			if (HotfixData.instance.isFirstEnterPuzzle)
			{
				// The flag is cleared before the tutorial check, so the info window is offered
				// only on the first show, even when a tutorial suppresses it. The puzzle activity
				// takes precedence over the crystal one when both are START.
				HotfixData.instance.isFirstEnterPuzzle = false;
				if (!MGGame.instance.isInTutorial)
				{
					if (_activityInfo != null && _activityInfo.ActivityStatus == EActivityStatus.START)
					{
						NPGUIQueueMgr.instance.AddNode(new GQueueCommonActivityInfo((long)eCommonActivityType.PuzzleActivity));
					}
					else if (_crystalActivityInfo != null && _crystalActivityInfo.ActivityStatus == EActivityStatus.START )
					{
						NPGUIQueueMgr.instance.AddNode(new GQueueCommonActivityInfo((long)eCommonActivityType.PuzzleCrystal));
					}
				}
			}
		}
		
        
        
		protected override void _onHideWndMG()
		{
			ALMsgSys.UnregisterMsg(MsgEvent.PUZZLE_REQUEST_CUBEINFO, _showNewestReport);
			//抽卡记录
			if ( _m_heroDrawCardReportListScroll != null )
			{
				_m_heroDrawCardReportListScroll.hideWnd();
			}
			
			// _m_logList is shared with _showNewestReport, which clears and refills it on every
			// redraw.
			if ( _m_logList != null )
			{
				 _m_logList.Clear();
			}

			_hideAllPage();
		}
		

		protected override void _onReset()
		{

		}

		protected override void _onDiscard()
		{

			if (_m_PuzzleVIPPage != null)
			{
				_m_PuzzleVIPPage.discard();
			} 
			_m_PuzzleVIPPage = null;
			
			if ( _m_PuzzleCrystalPage != null )
			{
				_m_PuzzleCrystalPage.discard();
				_m_PuzzleCrystalPage = null;
			}
			if ( _m_heroDrawCardReportListScroll != null )
			{
				_m_heroDrawCardReportListScroll.discard();
			}
			_m_heroDrawCardReportListScroll = null;
			_m_wSelectTabWnd = null;

		}
		
		
		
		protected override void _onWndInitDoneMG()
		{
			base._onWndInitDoneMG();

            transParent = wnd.GetSingleProperty("transParent") as RectTransform;
			monoReport = wnd.GetSingleProperty("monoReport") as GGUIMonoHeroDrawCardReportListScroll;
			noReportShow = wnd.GetSingleProperty("noReportShow") as GameObject;

			goTabShow = wnd.GetSingleProperty("goTabShow") as GameObject;
			monoTabList = wnd.GetMultipleProperty("monoTabList", typeof(GGUIMonoCommonTab)) as GGUIMonoCommonTab[];

			vip = wnd.GetSingleStringProperty("vip");
			crystal = wnd.GetSingleStringProperty("crystal");
			
			_m_lTabWndList = new List<GUIPuzzleTypeTab>();
			if (monoTabList != null)
			{
				if (System.Enum.GetValues(typeof(EPuzzleTabType)).Length != monoTabList.Length)
				{
					Debug.LogError("活动tab数量与枚举数量不匹配");
				}
				else
				{
					for (int i = 0; i < System.Enum.GetValues(typeof(EPuzzleTabType)).Length; i++)
					{
						// Every tab wrapper starts unselected and reports its clicks to
						// _onTabSelect.
						GUIPuzzleTypeTab tabItemWnd = new GUIPuzzleTypeTab(monoTabList[i], (EPuzzleTabType)i);
						tabItemWnd.setSelected(false, false);
						tabItemWnd.onClickButton += _onTabSelect;
						_m_lTabWndList.Add(tabItemWnd);
					}
				}
			}
			//抽卡记录
			if (monoReport != null )
			{
				_m_heroDrawCardReportListScroll = new GGUIWndHeroDrawCardReportListScroll(monoReport);
			}
		}
        
        public override System.Object getShowParam()
        {
            return _m_eCurTab;
        }
        
		protected override void _afterClickBackBtn()
		{
			base._afterClickBackBtn();
			
			//返回时 让界面恢复默认
			if (_m_wSelectTabWnd != null)
			{
				// Dropping the selection here makes the next show run the default tab choice again
				// instead of redisplaying the last tab.
				_m_wSelectTabWnd.setSelected(false, false);
				_m_wSelectTabWnd = null;
			}
			_hideAllPage();
		}

		

		
		//刷新对应tab下 界面布局
		private void _refreshTabView(EPuzzleTabType _tabType)
		{
			// All pages are hidden before the chosen one is shown, so at most one is visible. A
			// tab type with no case leaves every page hidden.
			_hideAllPage();
			switch (_tabType)
			{
				case EPuzzleTabType.vip:
					_showVIPPage();
					break;
				case EPuzzleTabType.crystal:
					_showCrystalPage();
					break;
			}
		}
		
		//隐藏所有活动panel
		private void _hideAllPage()
		{
			if (_m_PuzzleVIPPage != null)
			{
				_m_PuzzleVIPPage.hideWnd();
			}
			if (_m_PuzzleCrystalPage != null)
			{
				_m_PuzzleCrystalPage.hideWnd();
			}
		}
		
		//展示vip碎片主界面
		private void _showVIPPage()
		{
			if (transParent == null || this.vip == null || this.vip.Length == 0)
			{
				return;
			}
			// A page that was created but has not finished loading is replaced by a new instance
			// and a new load.
			if (_m_PuzzleVIPPage != null && _m_PuzzleVIPPage.isLoaded)
			{
				_m_PuzzleVIPPage.showWnd();
				return;
			}
			_m_PuzzleVIPPage = new GUIWndPuzzleVIPPage("gui/act/puzzle.unity3d", this.vip, transParent);
			// The callback shows the page only if vip is still the selected tab when loading
			// finishes, so switching tabs during the load does not bring it up over the other
			// page.
			_m_PuzzleVIPPage.load(delegate()
			{
				if (_m_wSelectTabWnd != null && _m_wSelectTabWnd.tabType == EPuzzleTabType.vip)
				{
					_m_PuzzleVIPPage.showWnd();
				}
			});
		}
		
		/// <summary>
		/// This follows the same flow as _showVIPPage, using the crystal object name and checking
		/// the crystal tab in its callback.
		/// </summary>
		private void _showCrystalPage()
		{
			if ( transParent == null || this.crystal == null || this.crystal.Length == 0 )
			{
				return ;
			}
			if (_m_PuzzleCrystalPage != null && _m_PuzzleCrystalPage.isLoaded)
			{
				_m_PuzzleCrystalPage.showWnd();
				return;
			}
			_m_PuzzleCrystalPage = new GUIWndCrystalPuzzleCrystalPage("gui/act/puzzle.unity3d", this.crystal, transParent);
			_m_PuzzleCrystalPage.load(delegate()
			{
				if (_m_wSelectTabWnd != null && _m_wSelectTabWnd.tabType == EPuzzleTabType.crystal)
				{
					_m_PuzzleCrystalPage.showWnd();
				}
			});
		}

		private void _selectTab(EPuzzleTabType _tabType)
		{
			GUIPuzzleTypeTab tabItemWnd = null;
			// Entries without a window are skipped. If no entry matches _tabType, nothing is
			// selected and _m_eCurTab is left as the caller set it.
			for (int i = 0; i < _m_lTabWndList.Count; i++)
			{
				tabItemWnd = _m_lTabWndList[i];
				if (tabItemWnd != null && tabItemWnd.wnd != null)
				{
					if (tabItemWnd.tabType == _tabType)
					{
						_onTabSelect(tabItemWnd);
						break;
					}
				}
			}
		}
		
		private void _onTabSelect(GUIPuzzleTypeTab _tabItemWnd)
		{
			// Clicking the current tab again does nothing, so its page is neither reloaded nor
			// hidden.
			if (_tabItemWnd == null || _m_wSelectTabWnd == _tabItemWnd)
			{
				return;
			}
			//根据不同的不同tab 做出不同的判断
			if (_tabItemWnd.tabType == EPuzzleTabType.vip)
			{
                //活动未开启时弹出提示
                CommonActivityInfo _activityInfo = NPPlayer.instance.commonActivityComponent
                    .getActivityInfo((long) eCommonActivityType.PuzzleActivity);
                // Unlike the check in _onShowWnd, NONE is not rejected here. Only a missing
                // activity or one in END or PREPARE shows the tip and keeps the old selection.
                if (_activityInfo == null ||
                    _activityInfo.ActivityStatus == EActivityStatus.END ||
                    _activityInfo.ActivityStatus == EActivityStatus.PREPARE)
                {
                    _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance
                        .showTextTranslate("#1_puzzle_payActivityNoOpen_tip");
					return ;
                }
			}
			else if (_tabItemWnd.tabType == EPuzzleTabType.crystal)
			{
                CommonActivityInfo _crystalActivityInfo = NPPlayer.instance.commonActivityComponent
                    .getActivityInfo((long) eCommonActivityType.PuzzleCrystal);
                if (_crystalActivityInfo == null ||
                    _crystalActivityInfo.ActivityStatus == EActivityStatus.END ||
                    _crystalActivityInfo.ActivityStatus == EActivityStatus.PREPARE)
                {
                    _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance
                        .showTextTranslate("#1_puzzle_diamondActivityNoOpen_tip");
                    return ;
                }
			}
			// The previous tab is unselected only after the activity check passes, so a refused
			// click leaves the old tab and page as they were.
			if (_m_wSelectTabWnd != null)
			{
				_m_wSelectTabWnd.setSelected(false, false);
			}
			
			_m_wSelectTabWnd = _tabItemWnd;
			_m_eCurTab = _m_wSelectTabWnd.tabType;

			if (_m_wSelectTabWnd != null)
			{
				_m_wSelectTabWnd.setSelected(true, false);
				_refreshTabView(_m_wSelectTabWnd.tabType);
			}
		}

        

        private List<string> _m_logList = new List<string>();

        //显示最新的记录
        private void _showNewestReport(object[] _args)
        {
            // This runs from _onShowWnd and as the message handler, and it does nothing until init
            // has created the scroll view. getLogList's order is reversed before display. An empty
            // log hides the scroll and shows noReportShow instead.
            if (wnd != null && _m_heroDrawCardReportListScroll != null)
            {
                if ( _m_logList != null )
                {
                    _m_logList.Clear();
                }
                ModelUtil.puzzleComponent.getLogList(_m_logList);
                if ( _m_logList.Count == 0 )
                {
                    _m_heroDrawCardReportListScroll.hideWnd();
                    ALUGUICommon.setGameObjEnable(noReportShow, true);
                }
                else
                {
                    _m_logList.Reverse();//先显示最近进来的
                    _m_heroDrawCardReportListScroll.setShowData(_m_logList);
                    //显示
                    _m_heroDrawCardReportListScroll.showWnd();
                    ALUGUICommon.setGameObjEnable(noReportShow, false);
                }
            }
        }
    }
}
