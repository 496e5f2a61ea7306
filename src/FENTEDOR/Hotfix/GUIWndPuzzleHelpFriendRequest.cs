/*
 * Shows the players from the puzzle component's help list in a player item container and lets the
 * user confirm a help request. Showing the window refills _m_playerInfoList and registers for
 * PUZZLE_REFRESH_REQUEST_PLAYERINFO, so each such message repeats the refill; hiding clears the
 * list and removes that handler. The confirm button sends the request, shows a translated tip and
 * rolls the UI queue back one step.
 */
using System.Collections.Generic;
using Hotfix;
using UnityEngine;
using FENTEDOR.CustomUI;
using Hotfix.HotfixCommon;
using ALPackage;

namespace FENTEDOR.Hotfix
{
	//帮助碎片请求
	public class GUIWndPuzzleHelpFriendRequest : NPGGUIWndCustom
	{
		//玩家列表
        public GUIMonoSkin playerItemContainer;
		//确认 
		public GameObject btnAkey;

		private GUIWndCommonPlayerItemContainer _m_playerItemContainer;
		/// <summary>
		/// The list is reused across refreshes: it is cleared and refilled, never replaced, so
		/// setShowData always receives this same instance.
		/// </summary>
		private List<Puzzle_PlayerBaseInfo> _m_playerInfoList = new List<Puzzle_PlayerBaseInfo>();

		public GUIWndPuzzleHelpFriendRequest( string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.SERVER )
			: base(_monoAssetPath, _monoObjName, _layer)
		{
		}

		protected override void _onShowWnd( object _customParam )
		{
			_refresh();
			// Registration comes after the first refresh, and _onHideWndMG removes this same
			// handler, so show and hide must stay paired for each registration to have a matching
			// removal.
			ALMsgSys.RegisterMsg(MsgEvent.PUZZLE_REFRESH_REQUEST_PLAYERINFO, _onUpdate);
		}
		
		protected override void _onHideWndMG()
		{
			if ( _m_playerInfoList != null )
			{
				_m_playerInfoList.Clear();
			}
			ALMsgSys.UnregisterMsg(MsgEvent.PUZZLE_REFRESH_REQUEST_PLAYERINFO, _onUpdate);
		}

		protected override void _onReset()
		{

		}

		protected override void _onDiscard()
		{
			if ( _m_playerInfoList != null )
			{
				_m_playerInfoList.Clear();
			}
			if ( _m_playerItemContainer != null )
			{
				_m_playerItemContainer.discard();
			}
			_m_playerItemContainer = null;
		}

		protected override void _onWndInitDoneMG()
		{
			base._onWndInitDoneMG();
            playerItemContainer = wnd.GetSingleProperty("playerItemContainer") as GUIMonoSkin;
            btnAkey = wnd.GetSingleProperty("btnAkey") as GameObject;
            
            MGUtil.combineBtnClick(btnAkey, _onClickOkey , false);
            
			if ( playerItemContainer != null )
			{
				_m_playerItemContainer = new GUIWndCommonPlayerItemContainer(playerItemContainer);
				_m_playerItemContainer.OnClickItem += _onClickWnd;
			}
		}

		private void _refresh()
		{
			if ( _m_playerInfoList != null )
			{
				_m_playerInfoList.Clear();
			}
			// The list is cleared first, so only what addRangeHelpList puts into it on this call
			// reaches setShowData.
			ModelUtil.puzzleComponent.addRangeHelpList(_m_playerInfoList);
			if ( _m_playerItemContainer != null )
			{
				_m_playerItemContainer.setShowData(_m_playerInfoList);
			}
		}

		private void _onClickOkey( GameObject _go )
		{
			ModelUtil.puzzleComponent.ReqHelpFriends();
			_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo(TextTranslate.instance.getLanguage("#2_puzzle_HelpFriendRequestSuccess_tip"));
			NPGUIQueueMgr.instance.DoUIRollBackByEsc();
		}

		private void _onUpdate(object[] _args)
		{
			_refresh();
		}

		private void _onClickWnd( GUIWndCommonPlayerItem _itemWnd )
		{
		}
	}
}
