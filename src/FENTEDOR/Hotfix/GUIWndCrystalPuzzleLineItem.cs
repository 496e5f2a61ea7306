/*
 * Displays one reward line of the crystal puzzle board and lets the player claim it. Each instance
 * reads a lineRewardId from its skin. Both _onShowWnd and setIsReceive combine that id with the
 * current map id to find the line's config record, and the record's reward item is drawn in the
 * common item widget. setIsReceive then switches among three state objects (normal, can claim,
 * claimed) according to the reward type it is given. A click sends a claim request for the line's
 * id unless the state is claimed. The same record answers which cube positions belong to the line.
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
    // 魔晶布阵--一行配置魔晶奖励的格子组件
    public class GUIWndCrystalPuzzleLineItem : NPGGUISubWndCustom
    {
        public UnityEngine.GameObject goItem;
        public GGUIMonoCommonItem commonItem;
        public UnityEngine.GameObject btnClick;
        public UnityEngine.GameObject goReceivedShow;// 领取了
        public UnityEngine.GameObject goCanReceiveShow;// 可以领取
        public UnityEngine.GameObject goNormal; // 默认状态
        /// <summary>
        /// Key read from the skin that, together with the current map id, selects this line's
        /// config record.
        /// </summary>
        public int lineRewardId;
        public int sfxOpenId;
        public string strLocalLocation;
        public string strLocalRotation;
        /// <summary>
        /// Last state given to setIsReceive. Until that runs it holds the enum's default value, and
        /// it decides whether clicks go through.
        /// </summary>
        private ELineRewardType _m_rewardType;

        /// <summary>
        /// Common item widget built over commonItem. It stays null if the skin has no commonItem,
        /// and then setIsReceive leaves every state object untouched.
        /// </summary>
        private GGUIWndCommonItem _m_wItemWnd;

        private CrystalPuzzleLineRefObj _m_puzzleLineRefObj;







        public ELineRewardType rewardType
        {
            get
            {
                return _m_rewardType;
            }
        }


        public GUIWndCrystalPuzzleLineItem(CustomUI.GUIMonoSkin _wnd)
            : base(_wnd)
        {
            initWnd();
        }




        /////////////////////////////////// 继承方法 ////////////////////////////////////////////////
        protected override void _onShowWnd()
        {
            // The record is looked up again on every show against the current map id, so the
            // displayed reward follows that map. If no record is found, the widget keeps whatever
            // it last showed.
            _m_puzzleLineRefObj = HotfixRefdataCoreMgr.instance.getCrystalPuzzleLineRefObj(ModelUtil.crystalPuzzleComponent.getMapId(), this.lineRewardId);


            if (_m_puzzleLineRefObj != null && _m_wItemWnd != null)
            {
                _m_wItemWnd.showWnd();
                _m_wItemWnd.setItemInfo(_m_puzzleLineRefObj.reward_item, null);
            }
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

            // Dropped after discard so later resets and state changes skip the widget.
            _m_wItemWnd = null;
        }




        protected override void _onWndInitDone()
        {
            base._onWndInitDone();


            this.goItem = base.wnd.GetSingleProperty("goItem") as GameObject;
            this.commonItem = base.wnd.GetSingleProperty("commonItem") as GGUIMonoCommonItem;
            this.btnClick = base.wnd.GetSingleProperty("btnClick") as GameObject;
            this.goReceivedShow = base.wnd.GetSingleProperty("goReceivedShow") as GameObject;
            this.goCanReceiveShow = base.wnd.GetSingleProperty("goCanReceiveShow") as GameObject;

            this.goNormal = base.wnd.GetSingleProperty("goNormal") as GameObject;
            this.lineRewardId = base.wnd.GetSingleIntProperty("lineRewardId");
            this.sfxOpenId = base.wnd.GetSingleIntProperty("sfxOpenId");
            this.strLocalLocation = base.wnd.GetSingleStringProperty("strLocalLocation");
            this.strLocalRotation = base.wnd.GetSingleStringProperty("strLocalRotation");


            // Clicks on btnClick go to _onClickSelect, which sends the claim request.
            MGUtil.combineBtnClick(btnClick, _onClickSelect,false);


            if (null != this.commonItem)
            {
                _m_wItemWnd = new GGUIWndCommonItem(this.commonItem);
            }
        }
        /////////////////////////////////// 继承方法 ////////////////////////////////////////////////






        public void setIsReceive(ELineRewardType _rewardType)
        {

            // Same lookup as in _onShowWnd, so the record is current even if this runs before the
            // window is shown.
            _m_puzzleLineRefObj = HotfixRefdataCoreMgr.instance.getCrystalPuzzleLineRefObj(ModelUtil.crystalPuzzleComponent.getMapId(), this.lineRewardId);


            if (_m_puzzleLineRefObj != null && _m_wItemWnd != null)
            {
                _m_wItemWnd.showWnd();
                _m_wItemWnd.setItemInfo(_m_puzzleLineRefObj.reward_item, null);
            }



            // Without the item widget the method returns before storing the type, so _m_rewardType
            // and the state objects keep their previous values.
            if (_m_wItemWnd == null)
            {
                return;
            }

            _m_rewardType = _rewardType;

            // All three objects are cleared first so that at most one is turned on below. A type
            // that matches no branch leaves all three hidden.
            ALUGUICommon.setGameObjEnable(goReceivedShow, false);
            ALUGUICommon.setGameObjEnable(goCanReceiveShow, false);
            ALUGUICommon.setGameObjEnable(goNormal, false);


            /// 为0不能领取
            if (_m_rewardType == ELineRewardType.NONE)
            {
                ALUGUICommon.setGameObjEnable(goNormal, true);
                return;
            }

            /// 已领取
            if (_m_rewardType == ELineRewardType.RECEIVEED)
            {
                ALUGUICommon.setGameObjEnable(goReceivedShow, true);
                return;
            }


            /// 可以领取
            if (_m_rewardType == ELineRewardType.CAN_RECEIVE)
            {
                ALUGUICommon.setGameObjEnable(goCanReceiveShow, true);
                return;
            }


        }


        private void _onClickSelect(GameObject _go)
        {
            // Only the claimed state blocks the click. NONE and CAN_RECEIVE both go on to send the
            // request.
            if (_m_rewardType == ELineRewardType.RECEIVEED)
            {
                return;
            }


            // With no record there is no id to claim, for example on a click before the first show
            // or setIsReceive.
            if (null == _m_puzzleLineRefObj)
            {
                return;
            }


            ModelUtil.crystalPuzzleComponent.ReqTakeLineBox(_m_puzzleLineRefObj.id);
        }












        /// <summary>
        /// Returns 0 until a record has been resolved, the same rule the cube cell uses for its
        /// ids.
        /// </summary>
        public long getLineId()
        {
            if (null == _m_puzzleLineRefObj)
            {
                return 0;
            }
            return _m_puzzleLineRefObj.id;
        }







        /// <summary>
        /// Null before the first show or setIsReceive, or when no record matches the map and
        /// lineRewardId.
        /// </summary>
        public CrystalPuzzleLineRefObj getRefInfo()
        {
            return _m_puzzleLineRefObj;
        }




        /// <summary>
        /// Takes a cube config id, looks up that cube's record to get its position index, and
        /// checks the index against the line's cube_list. For example, a cube id whose record has
        /// index 5 matches a line listing 5. A missing line record, list or cube record gives
        /// false.
        /// </summary>
        public bool containsCubeId(long _cubeId)
        {
            if (_m_puzzleLineRefObj == null || _m_puzzleLineRefObj.cube_list == null)
            {
                return false;
            }


            CrystalPuzzleCubeMapRefObj _puzzleCubeMapRefObj = HotfixRefdataCoreMgr.instance.crystalPuzzleCubeMapCore.getRef(_cubeId);
            if (_puzzleCubeMapRefObj == null)
            {
                return false;
            }


            return _m_puzzleLineRefObj.cube_list.Contains(_puzzleCubeMapRefObj.index);
        }



    }//END class.
} //END namespace
