/*
 * Drives one line-reward slot of a puzzle board. At init it reads its child objects, lineRewardId
 * and other settings from the skin's properties and wraps commonItem in an item view. Showing the
 * slot or calling setIsReceive looks up the line's reference row for the current map and
 * lineRewardId and shows its reward item; setIsReceive also switches among the normal, received
 * and can-receive indicators. A click requests the line box unless the slot is marked received,
 * and containsCubeId tests whether a cube belongs to the line.
 */
using System;
using Hotfix.HotfixCommon;
using Hotfix;
using UnityEngine;
using ALPackage;
using FENTEDOR.CustomUI;

namespace FENTEDOR.Hotfix
{
	public class GUIWndPuzzleLineItem : NPGGUISubWndCustom
	{
		public GameObject goItem;
		public GGUIMonoCommonItem commonItem;
		public GameObject btnClick;
		//领取完显示
		public GameObject goReceivedShow;
        //可领取显示
        public GameObject goCanReceiveShow;
        //普通状态显示
        public GameObject goNormal;
        
        //line表中的id
        public int lineRewardId;
        //开启时的音效
        public int sfxOpenId;
        public string strLocalLocation;
        public string strLocalRotation;

        /// <summary>
        /// This is the last state passed to setIsReceive, and _onClickSelect reads it to ignore
        /// clicks once the slot is received. Before the first call it holds
        /// default(ELineRewardType).
        /// </summary>
        public ELineRewardType rewardType { get { return _m_rewardType; } }

        private ELineRewardType _m_rewardType;
        
        private GGUIWndCommonItem _m_wItemWnd;
        private PuzzleLineRefObj _m_puzzleLineRefObj;
        
        public GUIWndPuzzleLineItem( GUIMonoSkin _wnd ) : base(_wnd)
        {
            initWnd();
        }

        protected override void _onShowWnd()
        {
            // The row is looked up again on every show, so a map change in the puzzle component is
            // picked up. If no row matches, the item view keeps whatever it showed before.
            _m_puzzleLineRefObj = HotfixRefdataCoreMgr.instance.getPuzzleLineRefObj(ModelUtil.puzzleComponent.getMapId(), lineRewardId);
            if (_m_puzzleLineRefObj != null)
            {
                if (_m_wItemWnd != null)
                {
                    _m_wItemWnd.showWnd();
                    _m_wItemWnd.setItemInfo(_m_puzzleLineRefObj.reward_item, null);
                }
            }
            
        }
        
		protected override void _onHideWnd()
		{

		}

		protected override void _onReset()
		{
			if ( _m_wItemWnd != null )
            {
                _m_wItemWnd.resetWnd();
            }
		}

		protected override void _onDiscard()
		{
			if ( _m_wItemWnd != null )
            {
                _m_wItemWnd.discard();
            }
            _m_wItemWnd = null;
		}

		protected override void _onWndInitDone()
		{
			base._onWndInitDone();
			goItem = wnd.GetSingleProperty("goItem") as GameObject;
			commonItem = wnd.GetSingleProperty("commonItem") as GGUIMonoCommonItem;
			btnClick = wnd.GetSingleProperty("btnClick") as GameObject;
			goReceivedShow = wnd.GetSingleProperty("goReceivedShow") as GameObject;
            goCanReceiveShow = wnd.GetSingleProperty("goCanReceiveShow") as GameObject;
            goNormal = wnd.GetSingleProperty("goNormal") as GameObject;
            lineRewardId = wnd.GetSingleIntProperty("lineRewardId");
            sfxOpenId = wnd.GetSingleIntProperty("sfxOpenId");
            strLocalLocation = wnd.GetSingleStringProperty("strLocalLocation");
            strLocalRotation = wnd.GetSingleStringProperty("strLocalRotation");
			MGUtil.combineBtnClick(btnClick, _onClickSelect, false);

			if ( null != commonItem )
            {
                _m_wItemWnd = new GGUIWndCommonItem(commonItem);
            }
		}

        public void setIsReceive(ELineRewardType _rewardType )
        {
            // This is the same lookup as in _onShowWnd, repeated so the reward item and
            // _m_puzzleLineRefObj are set even when the state is applied before the slot is shown.
            _m_puzzleLineRefObj = HotfixRefdataCoreMgr.instance.getPuzzleLineRefObj(ModelUtil.puzzleComponent.getMapId(), lineRewardId);
            if (_m_puzzleLineRefObj != null)
            {
                if (_m_wItemWnd != null)
                {
                    _m_wItemWnd.showWnd();
                    _m_wItemWnd.setItemInfo(_m_puzzleLineRefObj.reward_item, null);
                }
            }

            // Without an item view the state and indicators are left untouched, so rewardType
            // keeps its previous value.
            if ( _m_wItemWnd == null )
            {
                return;
            }
            
			_m_rewardType = _rewardType;
			// All three indicators are cleared first. Any value other than the three handled below
			// leaves every indicator hidden.
			ALUGUICommon.setGameObjEnable(goReceivedShow , false);
			ALUGUICommon.setGameObjEnable(goCanReceiveShow, false);
			ALUGUICommon.setGameObjEnable(goNormal, false);

			if ( _m_rewardType == ELineRewardType.NORMAL )
			{
				ALUGUICommon.setGameObjEnable(goNormal , true);
			}
			else if ( _m_rewardType == ELineRewardType.RECEIVEED )
			{
				ALUGUICommon.setGameObjEnable(goReceivedShow , true);
			}
            else if ( _m_rewardType == ELineRewardType.CAN_RECEIVE )
			{
				ALUGUICommon.setGameObjEnable(goCanReceiveShow , true);
			}
        }

		private void _onClickSelect( GameObject _go )
		{
			if ( _m_rewardType == ELineRewardType.RECEIVEED )
			{
				return ;
			}
			// No request is sent until a show or setIsReceive has found a reference row.
			if(_m_puzzleLineRefObj == null)
				return;
			ModelUtil.puzzleComponent.ReqTakeLineBox(_m_puzzleLineRefObj.id);
		}
		
		public long getLineId()
		{
			if ( _m_puzzleLineRefObj == null )
			{
				// This returns 0 when no reference row has been found, either because none was
				// looked up yet or because none matched.
				return 0;
			}
			return _m_puzzleLineRefObj.id;
		}

		public PuzzleLineRefObj getRefInfo()
		{
			return _m_puzzleLineRefObj;
		}

		public bool containsCubeId( long _cubeId )
		{
			if ( _m_puzzleLineRefObj == null || _m_puzzleLineRefObj.cube_list == null )
			{
				return false;
			}
			// The match uses the cube's index from the cube map table, not _cubeId itself. For
			// example, a cube whose row has index 5 matches when cube_list contains 5. An unknown
			// cube id or a null cube_list gives false.
			PuzzleCubeMapRefObj cuberRef = HotfixRefdataCoreMgr.instance.puzzleCubeMapCore.getRef(_cubeId);
			if ( cuberRef == null )
			{
				return false;
			}
			return _m_puzzleLineRefObj.cube_list.Contains(cuberRef.index);
		}
    }
}
