/*
 * Holds the client-side state of one activity for the player: a romantic value, the made
 * bracelets, the bracelet in progress, the last grade reached and the number of claimable rewards.
 * _dealInit registers broadcast handlers, builds a list of jewel ids from reference data and sends
 * the opening request. Its reply, retIntimacy, fills the state, sets isInited and calls
 * setInitDone; _onInitDone then checks the saved consort selection and recomputes the red tips.
 * Later broadcasts (activity start or close, achievement changes, bag changes, activity shop
 * changes) and server pushes update the state or its red tips, and most changes are rebroadcast
 * through ALMsgSys for the UI. BraceletInfo wraps one server bracelet record with its resolved
 * grade reference and icon.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using UnityEngine;
using DG.Tweening;
using Hotfix.GS2GC;
using Hotfix.GS2GC.p201_IntimacyOp;
using Hotfix.GC2GS;
using Hotfix.GC2GS.p201_IntimacyOp;
using UnityEngine.EventSystems;
using Hotfix.HotfixCommon;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// The bracelet list is created in _dealInit and set to null by clear. Members that read it
    /// without a null check (getBraceletCount, getTopBracelet, retIntimacy) expect to run between
    /// those two calls.
    /// </summary>
    public class ActivityIntimacyComponent : BaseComponent
    {
        public const string NAME = "ActivityIntimacyComponent";

        /// <summary>
        /// Activity id used to look up activity info and to filter the start, close, achievement
        /// and shop broadcasts.
        /// </summary>
        private const Int64 INTIMACY_ACTIVITY_ID = 1020;
        /// <summary>
        /// A separate activity id. Its status must be ACTIVITY or CELEBRATE before the "go make"
        /// and shop red tips are tagged; any other status marks them read instead.
        /// </summary>
        private const Int64 INTIMACY_STATUS_ACTIVITY_ID = 22035;
        /// <summary>
        /// Rank id re-requested from commonRankComp whenever the romantic value rises.
        /// </summary>
        private const Int32 ROMANTIC_RANK_ID = 303;

        public override string componentName { get { return NAME; }}

        private Int64                           _m_lRomanticValue;
        /// <summary>
        /// Kept sorted by GradeId, highest first, through sortBracelet, so index 0 is the best
        /// bracelet. It is refilled by retIntimacy and edited by addBracelete and removeBracelete.
        /// </summary>
        private List<BraceletInfo>              _m_lBraceletInfoList;
        /// <summary>
        /// Set by retIntimacy and onUpdateRewardCount, and reset to 0 by clear and when the
        /// activity closes.
        /// </summary>
        private Int32                           _m_iRewardCount;
        /// <summary>
        /// Milliseconds from retStartMakeBracelet; callers can also overwrite it through
        /// startTimeMs. clear does not reset it.
        /// </summary>
        private Int64                           _m_lStartTimeMs;
        /// <summary>
        /// Resolved from a grade id in retIntimacy, retMakeBracelet (only when finished) and
        /// retEndMakeBracelet. clear does not reset it.
        /// </summary>
        private JewelScoreGradeRefObj           _m_rLastGradeRef;
        /// <summary>
        /// Null means no bracelet is in progress; updateMakeBracelete sets it to null when the
        /// pushed info is missing or has grade id 0.
        /// </summary>
        private MakingBraceletInfo              _m_mbiMakingBraceletInfo;
        /// <summary>
        /// Ids of every non-null jewel reference, used to recognise jewels in bag broadcasts. clear
        /// sets it to null, which makes both bag handlers return at once.
        /// </summary>
        private List<Int64>                     _m_lJewelIdList;

        /// <summary>
        /// Set only when retIntimacy succeeds, and reset by clear.
        /// </summary>
        private bool                            _m_bIsInited;

        #region function
        /// <summary>
        /// Creates the bracelet list before sending reqIntimacy, because retIntimacy clears and
        /// refills that list. The seven handlers registered here must match the seven that
        /// _onDiscard unregisters.
        /// </summary>
        protected override void _dealInit()
        {
            if ( _AALMonoMain.instance.showDebugOutput )
                Debug.Log( string.Format( "【{0}】[Hotfix] IntimacyComponent deal init", Time.frameCount ) );

            _m_lBraceletInfoList = new List<BraceletInfo>();

            WinMsg.RegisterMsg( WinMsgType.ACTIVITY_START, _onActivityStart );
            WinMsg.RegisterMsg( WinMsgType.COMMONACT_ACHIEVE_CHG, _onAchieveChg );
            WinMsg.RegisterMsg( WinMsgType.ACTIVITY_CLOSE, _onActivityClose );
            WinMsg.RegisterMsg( WinMsgType.BAG_ADD, _onAddBagItem );
            WinMsg.RegisterMsg( WinMsgType.BAG_CHANGE, _onUpdateBagItem );
            WinMsg.RegisterMsg( WinMsgType.ACTIVITY_SHOP_ITEM_REFRESH, _onActivityShopRefresh );
            WinMsg.RegisterMsg( WinMsgType.ACTIVITY_SHOP_ITEM_COUNT_CHG, _onActivityShopItemCountChg );

            reqIntimacy();

            _m_lJewelIdList = new List<long>();
            // Null references are skipped, so the list holds one id per usable jewel reference, in
            // the core's iteration order.
            HotfixRefdataCoreMgr.instance.jewelCore.dealAllRef( ( JewelRefObj _refObj ) =>
            {
                if ( null != _refObj )
                    _m_lJewelIdList.Add( _refObj.id );
            } );
        }

        /// <summary>
        /// Unregisters the handlers before clear nulls the jewel id list, so no bag broadcast is
        /// handled against cleared state afterwards.
        /// </summary>
        protected override void _onDiscard()
        {
            WinMsg.UnregisterMsg( WinMsgType.ACTIVITY_START, _onActivityStart );
            WinMsg.UnregisterMsg( WinMsgType.COMMONACT_ACHIEVE_CHG, _onAchieveChg );
            WinMsg.UnregisterMsg( WinMsgType.ACTIVITY_CLOSE, _onActivityClose );
            WinMsg.UnregisterMsg( WinMsgType.BAG_ADD, _onAddBagItem );
            WinMsg.UnregisterMsg( WinMsgType.BAG_CHANGE, _onUpdateBagItem );
            WinMsg.UnregisterMsg( WinMsgType.ACTIVITY_SHOP_ITEM_REFRESH, _onActivityShopRefresh );
            WinMsg.UnregisterMsg( WinMsgType.ACTIVITY_SHOP_ITEM_COUNT_CHG, _onActivityShopItemCountChg );

            clear();

            if ( _AALMonoMain.instance.showDebugOutput )
                Debug.Log( string.Format( "【{0}】[Hotfix] IntimacyComponent discard", Time.frameCount ) );
        }

        /// <summary>
        /// A stored consort selection is reset to 0 when the activity info is missing or its start
        /// time differs from the one saved. For example, saved start 1000 and current start 2000
        /// (in seconds) reset the selection. The red tips are then computed from the freshly
        /// received server data.
        /// </summary>
        protected override void _onInitDone()
        {
            if ( null != HotfixAccountSettingMgr.instance.hotfixAccountSetting )
            {
                CommonActivityInfo _info = NPPlayer.instance.commonActivityComponent.getActivityInfo( INTIMACY_ACTIVITY_ID );
                if ( null == _info )
                    HotfixAccountSettingMgr.instance.hotfixAccountSetting.setIntimacyActivitySelectConsortId( 0 );
                else
                {
                    if ( TimeUtil.dateTime2Seconds( _info.DtStartTime ) != HotfixAccountSettingMgr.instance.hotfixAccountSetting.intimacyActivityStartTime )
                        HotfixAccountSettingMgr.instance.hotfixAccountSetting.setIntimacyActivitySelectConsortId( 0 );
                }
            }

            // The "new jewel" tag from _calGOTOMakeRedTip_GetNewJewel is not computed here; only
            // bag broadcasts trigger it.
            _calEntranceRedTip();
            _calAchieveRedTip();
            _calNecklaceRedTip();
            _calBraceletRedTip();

            _calGOTOMakeRedTip_HaveJewel();
            _calGOTOMakeRedTip_HaveUnFinishBracelet();

            // Only checks whether an existing shop tag predates this activity run; it never sets a
            // new tag.
            _checkActivityShopRedTip();
        }

        protected override void _onInitFail()
        {
        }

        /// <summary>
        /// Resets the romantic value, reward count and init flag, and drops both lists and the
        /// making info. startTimeMs and lastGradeRef keep their values. addBracelete is the only
        /// method that recreates the bracelet list afterwards.
        /// </summary>
        public void clear()
        {
            _m_lRomanticValue = 0;
            if ( null != _m_lBraceletInfoList )
                _m_lBraceletInfoList.Clear();
            _m_lBraceletInfoList = null;
            _m_mbiMakingBraceletInfo = null;

            _m_bIsInited = false;
            _m_iRewardCount = 0;

            if ( null != _m_lJewelIdList ) _m_lJewelIdList.Clear();
            _m_lJewelIdList = null;
        }
        #endregion function

        #region get set 方法
        /// <summary>
        /// 组件是否初始化接收服务器数据完成
        /// </summary>
        public bool isInited
        {
            get
            {
                return _m_bIsInited;
            }
        }
        
        /// <summary>
        /// 浪漫值
        /// </summary>
        public Int64 RomanticValue
        {
            get
            {
                return _m_lRomanticValue;
            }
        }

        /// <summary>
        /// 开始制作手串时间
        /// </summary>
        public Int64 startTimeMs
        {
            get
            {
                return _m_lStartTimeMs;
            }
            set
            {
                _m_lStartTimeMs = value;
            }
        }

        /// <summary>
        /// 最后一次制作手串等级
        /// </summary>
        public JewelScoreGradeRefObj lastGradeRef
        {
            get
            {
                return _m_rLastGradeRef;
            }
        }

        /// <summary>
        /// 正在制作的手串信息
        /// </summary>
        public MakingBraceletInfo makingBraceletInfo
        {
            get
            {
                return _m_mbiMakingBraceletInfo;
            }
        }

        /// <summary>
        /// 手串数量
        /// </summary>
        /// <returns></returns>
        public Int64 getBraceletCount()
        {
            // Needs the list to exist; see the class comment.
            return _m_lBraceletInfoList.Count;
        }

        /// <summary>
        /// 根据ID获取手串信息
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        public BraceletInfo getBraceletInfo( Int64 _id )
        {
            // Returns null after clear. Otherwise Find returns the first bracelet with a matching
            // id, or null.
            if ( null == _m_lBraceletInfoList ) return null;
            return _m_lBraceletInfoList.Find( ( BraceletInfo _info ) =>
            {
                return _info.id == _id;
            } );
        }

        /// <summary>
        /// 获取最好的手串
        /// </summary>
        /// <returns></returns>
        public BraceletInfo getTopBracelet()
        {
            // Because of the descending GradeId sort, index 0 has the highest grade. Returns null
            // when there are no bracelets.
            if ( _m_lBraceletInfoList.Count == 0 ) return null;
            return _m_lBraceletInfoList[0];
        }

        /// <summary>
        /// 最低分数的手串
        /// </summary>
        /// <returns></returns>
        public JewelScoreGradeRefObj findWorstBraceletRef()
        {
            // Picks the reference with the smallest id across all grade references. For example,
            // ids 3, 1 and 2 give 1. Returns null if the reference list is empty.
            JewelScoreGradeRefObj worstRefObj = null;
            HotfixRefdataCoreMgr.instance.jewelScoreGradeCore.refList.ForEach( ( JewelScoreGradeRefObj _refObj ) =>
            {
                if ( null == worstRefObj || _refObj.id < worstRefObj.id )
                    worstRefObj = _refObj;//id越小分数越低
            } );
            return worstRefObj;
        }

        /// <summary>
        /// 最低分数的项链
        /// </summary>
        /// <returns></returns>
        public JewelNecklaceRefObj findWorstNecklaceRef()
        {
            // Picks the reference with the lowest score; with equal scores the earlier one wins
            // because the test is strictly less-than. Returns null if the reference list is empty.
            JewelNecklaceRefObj worstRefObj = null;
            HotfixRefdataCoreMgr.instance.jeweNecklaceCore.refList.ForEach( ( JewelNecklaceRefObj _refObj ) =>
            {
                if ( null == worstRefObj || _refObj.score < worstRefObj.score )
                    worstRefObj = _refObj;
            } );
            return worstRefObj;
        }

        /// <summary>
        /// 默认选中滑动区块的宝石
        /// </summary>
        /// <returns></returns>
        public long getDefaultSelectJewel()
        {
            // Copies the references so the sort does not reorder the core's own list, then sorts
            // by base_score ascending. It returns the cheapest jewel the player owns, or else the
            // cheapest jewel overall. For example, A (score 10, none owned), B (20, three owned)
            // and C (30) give B. Returns 0 if there are no jewel references.
            long _defaultJewel;
            List<JewelRefObj> _jewelList = new List<JewelRefObj>();
            _jewelList.AddRange( HotfixRefdataCoreMgr.instance.jewelCore.refList );
            _jewelList.Sort( ( _x, _y ) =>
             {
                 return _x.base_score.CompareTo(_y.base_score);
             } );
            if ( _jewelList.Count == 0 )
            {
                return 0;
            }

            _defaultJewel = _jewelList[0].id;
            for ( int i = 0; i < _jewelList.Count; i++ )
            {
                if ( NPGCommon.getItemCount( CommonEnum.EItemType.ITEM, _jewelList[i].id ) > 0 )
                {
                    _defaultJewel = _jewelList[i].id;
                    break;
                }
            }
            return _defaultJewel;
        }

        /// <summary>
        /// 切换需求物品滑动区块
        /// </summary>
        /// <returns></returns>
        public long getNextJewelId( long _curJewelId, List<JewelMoveInfo> _jewelMoveInfoList )
        {
            long _itemCount;
            // Available count is the bag count minus the copies of this jewel already moved off
            // the Start position. For example, 3 in the bag with 2 placed leaves 1, so the current
            // jewel stays selected.
            _itemCount = NPGCommon.getItemCount( CommonEnum.EItemType.ITEM, _curJewelId ) - _calJewelCount( _curJewelId, _jewelMoveInfoList );
            if ( _itemCount > 0 )
            {
                return _curJewelId;
            }
            // This search uses the core's reference order, not the base_score order used by
            // getDefaultSelectJewel.
            List<JewelRefObj> _jewelList = new List<JewelRefObj>();
            _jewelList.AddRange( HotfixRefdataCoreMgr.instance.jewelCore.refList );
            int _curJewelIndex = _jewelList.FindIndex( ( JewelRefObj _info ) =>
              {
                  return _info.id == _curJewelId;
              } );
            // Starts just after the current jewel and wraps to index 0 at the end. It returns the
            // first jewel with an available count above zero, or 0 once it comes back to the
            // current id. For example, [A, B, C] with B used up, C at 0 and A at 1 returns A.
            for ( int i = _curJewelIndex + 1; i != _curJewelIndex; i++ )
            {
                if ( i >= _jewelList.Count )
                    i = 0;
                if ( _jewelList[i].id == _curJewelId )
                    return 0;
                else if ( NPGCommon.getItemCount( CommonEnum.EItemType.ITEM, _jewelList[i].id ) - _calJewelCount( _jewelList[i].id, _jewelMoveInfoList ) > 0 )
                    return _jewelList[i].id;
            }
            return 0;
        }

        /// <summary>
        /// 奖励可领取次数
        /// </summary>
        public Int32 rewardCount
        {
            get
            {
                return _m_iRewardCount;
            }
        }
        #endregion get set 方法

        #region 私有方法
        /// <summary>
        /// Counts move entries for this jewel whose position index is not ePath.Start, meaning
        /// copies already taken out of the bag. The list must not be null.
        /// </summary>
        private long _calJewelCount( long _curJewelId, List<JewelMoveInfo> _jewelMoveInfoList )
        {
            long _itemCount = 0;
            for ( int i = 0; i < _jewelMoveInfoList.Count; i++ )
            {
                if ( _jewelMoveInfoList[i].CurPosition.index != (long)CommonEnum.ePath.Start && _jewelMoveInfoList[i].JewelId == _curJewelId )
                {
                    _itemCount++;
                }
            }
            return _itemCount;
        }

        /// <summary>
        /// Compares b with a, which sorts in descending GradeId order. For example, grades 2, 5 and
        /// 3 become 5, 3 and 2.
        /// </summary>
        private Int32 sortBracelet( BraceletInfo _aObj, BraceletInfo _bObj )
        {
            return _bObj.GradeId.CompareTo( _aObj.GradeId );
        }

        /// <summary>
        /// The entrance red tip count equals the number of claimable rewards.
        /// </summary>
        private void _calEntranceRedTip()
        {
            RefdataRedTipMgr.instance.setCountByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_REWARD, _m_iRewardCount );
        }

        /// <summary>
        /// Counts achievements in both the normal and the once-only lists that are not complete,
        /// have a current step, and have CurCount at or above that step's CompleteCount. For
        /// example, CurCount 5 against CompleteCount 5 counts. Without activity info the count is
        /// 0.
        /// </summary>
        private void _calAchieveRedTip()
        {
            CommonActivityInfo _commonInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo( INTIMACY_ACTIVITY_ID );
            if ( null == _commonInfo )
            {
                RefdataRedTipMgr.instance.setCountByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_ACHIEVE, 0 );
                return;
            }

            long             _msgCheckCount = 0;
            List<CommonActivityAchieveInfo> _nomalList = new List<CommonActivityAchieveInfo>();
            List<CommonActivityAchieveInfo> _onceList = new List<CommonActivityAchieveInfo>();
            _commonInfo.addAchieveRangeToList( _nomalList, false );
            _commonInfo.addAchieveRangeToList( _onceList, true );

            for ( int i = 0; i < _nomalList.Count; i++ )
            {
                if ( null != _nomalList[i] && !_nomalList[i].IsComplete
                    && null != _nomalList[i].CurStepInfo && _nomalList[i].CurCount >= _nomalList[i].CurStepInfo.CompleteCount )
                    _msgCheckCount++;
            }

            for ( int i = 0; i < _onceList.Count; i++ )
            {
                if ( null != _onceList[i] && !_onceList[i].IsComplete
                    && null != _onceList[i].CurStepInfo && _onceList[i].CurCount >= _onceList[i].CurStepInfo.CompleteCount )
                    _msgCheckCount++;
            }

            RefdataRedTipMgr.instance.setCountByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_ACHIEVE, _msgCheckCount );
        }

        /// <summary>
        /// Sums the bag counts of every necklace item, so the tab count is the total number of
        /// necklaces held, not the number of kinds.
        /// </summary>
        private void _calNecklaceRedTip()
        {
            long total = 0;
            HotfixRefdataCoreMgr.instance.jeweNecklaceCore.dealAllRef( ( JewelNecklaceRefObj _refObj ) =>
            {
                BagItem _item = NPPlayer.instance.bagComp.GetItem( _refObj.id );
                if ( null != _item && _item.count > 0 )
                    total += _item.count;
            } );

            RefdataRedTipMgr.instance.setCountByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_NECKLACE_TAB, total );
        }

        private void _calBraceletRedTip()
        {
            // Count is the number of bracelets, or 0 after clear.
            RefdataRedTipMgr.instance.setCountByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_BRACELET_TAB, null == _m_lBraceletInfoList ? 0 : _m_lBraceletInfoList.Count );
        }

        /// <summary>
        /// Outside the allowed statuses the tip is marked read. Inside them it is tagged with the
        /// current time in seconds only if any jewel is held; holding none leaves the existing tag
        /// unchanged.
        /// </summary>
        private void _calGOTOMakeRedTip_HaveJewel()
        {
            if ( NPPlayer.instance.commonActivityComponent.getActivityStatus( INTIMACY_STATUS_ACTIVITY_ID ) != EActivityStatus.ACTIVITY_STATUS_ACTIVITY
              && NPPlayer.instance.commonActivityComponent.getActivityStatus( INTIMACY_STATUS_ACTIVITY_ID ) != EActivityStatus.ACTIVITY_STATUS_CELEBRATE )
            {
                RefdataRedTipMgr.instance.setReadByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_ENTRANCE_HAVE_JEWEL );
                return;
            }

            long total = 0;
            HotfixRefdataCoreMgr.instance.jewelCore.dealAllRef( ( JewelRefObj _refObj ) =>
            {
                BagItem _item = NPPlayer.instance.bagComp.GetItem( _refObj.id );
                if ( null != _item && _item.count > 0 )
                    total += _item.count;
            } );

            if ( total > 0 )
                RefdataRedTipMgr.instance.setTagByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_ENTRANCE_HAVE_JEWEL, TimeUtil.getTimeStampSec() );
        }

        /// <summary>
        /// Tags the entrance tip when a bracelet is in progress and already has at least one jewel.
        /// </summary>
        private void _calGOTOMakeRedTip_HaveUnFinishBracelet()
        {
            if ( NPPlayer.instance.commonActivityComponent.getActivityStatus( INTIMACY_STATUS_ACTIVITY_ID ) != EActivityStatus.ACTIVITY_STATUS_ACTIVITY
              && NPPlayer.instance.commonActivityComponent.getActivityStatus( INTIMACY_STATUS_ACTIVITY_ID ) != EActivityStatus.ACTIVITY_STATUS_CELEBRATE )
            {
                RefdataRedTipMgr.instance.setReadByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_ENTRANCE_UNFINISH_BRACELET );
                return;
            }

            if ( null != _m_mbiMakingBraceletInfo && null != _m_mbiMakingBraceletInfo.JewelIdList && _m_mbiMakingBraceletInfo.JewelIdList.Count > 0 )
                RefdataRedTipMgr.instance.setTagByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_ENTRANCE_UNFINISH_BRACELET, TimeUtil.getTimeStampSec() );
        }

        /// <summary>
        /// Called from the bag handlers once for each jewel id that matches the added item. During
        /// the allowed statuses it tags the UNFINISH_BRACELET tip with the current time, without
        /// any further check.
        /// </summary>
        private void _calGOTOMakeRedTip_GetNewJewel()
        {
            if ( NPPlayer.instance.commonActivityComponent.getActivityStatus( INTIMACY_STATUS_ACTIVITY_ID ) != EActivityStatus.ACTIVITY_STATUS_ACTIVITY
              && NPPlayer.instance.commonActivityComponent.getActivityStatus( INTIMACY_STATUS_ACTIVITY_ID ) != EActivityStatus.ACTIVITY_STATUS_CELEBRATE )
            {
                RefdataRedTipMgr.instance.setReadByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_ENTRANCE_UNFINISH_BRACELET );
                return;
            }
            RefdataRedTipMgr.instance.setTagByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_ENTRANCE_UNFINISH_BRACELET, TimeUtil.getTimeStampSec() );
        }
        
        /// <summary>
        /// 计算活动兑换商店页签红点-有上新
        /// </summary>
        private void _calActivityShopRedTip()
        {
            // Tags the shop tip with the current time whenever the activity's shop changes, as
            // long as the status is allowed.
            if ( NPPlayer.instance.commonActivityComponent.getActivityStatus( INTIMACY_STATUS_ACTIVITY_ID ) != EActivityStatus.ACTIVITY_STATUS_ACTIVITY
              && NPPlayer.instance.commonActivityComponent.getActivityStatus( INTIMACY_STATUS_ACTIVITY_ID ) != EActivityStatus.ACTIVITY_STATUS_CELEBRATE )            
            {
                RefdataRedTipMgr.instance.setReadByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_SHOP_REFRESH );
                return;
            }

            RefdataRedTipMgr.instance.setTagByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_SHOP_REFRESH, TimeUtil.getTimeStampSec() );           
        }

        private void _checkActivityShopRedTip()
        {
            // Does nothing when the red tip manager has no node for this id.
            _ARedTipNode _node = RefdataRedTipMgr.instance.getNodeByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_SHOP_REFRESH );
            if ( null != _node )
            {
                long _time = 0;
                // Reads the saved tag time for this node's save key; _time stays 0 if nothing is
                // found by this call's result.
                AccountSettingMgr.instance.CommonRedTipTimeTagSaver.getTimeTagBySaveKey( _node.saveKey, out _time );
                CommonActivityInfo _commonInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo( INTIMACY_ACTIVITY_ID );
                if ( null != _commonInfo )
                {
                    Int64 intimacyActivityStartTime = TimeUtil.dateTime2Seconds( _commonInfo.DtStartTime );

                    // A tag older than this run's start, for example tag 900 against start 1000,
                    // came from an earlier run, so it is marked read.
                    if ( _time < intimacyActivityStartTime )
                    {
                        RefdataRedTipMgr.instance.setReadByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_SHOP_REFRESH );
                        return;
                    }
                }
                else
                {
                    // With no activity info the shop tip is always marked read.
                    RefdataRedTipMgr.instance.setReadByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_SHOP_REFRESH );
                }
            }
        }

        /// <summary>
        /// Clears every red tip this component owns: the four count-based tips are set to 0 and the
        /// three time-tagged tips are marked read. Called on activity start and on activity close.
        /// </summary>
        private void _resetRedTip()
        {
            RefdataRedTipMgr.instance.setCountByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_ACHIEVE, 0 );
            RefdataRedTipMgr.instance.setCountByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_REWARD, 0 );
            RefdataRedTipMgr.instance.setCountByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_NECKLACE_TAB, 0 );
            RefdataRedTipMgr.instance.setCountByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_BRACELET_TAB, 0 );
            RefdataRedTipMgr.instance.setReadByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_ENTRANCE_HAVE_JEWEL );
            RefdataRedTipMgr.instance.setReadByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_ENTRANCE_UNFINISH_BRACELET );
            RefdataRedTipMgr.instance.setReadByRefRedTipId( (Int32)CommonEnum.EREFDATAREDTIPID.INTIMACY_SHOP_REFRESH );
        }

        #region 广播响应
        /// <summary>
        /// The first parameter must be a boxed Int64; unboxing needs the exact type.
        /// </summary>
        private void _onActivityStart( params object[] _params )
        {
            if ( null == _params || _params.Length < 1 )
                return;
            Int64 activityId = (Int64)_params[0];

            if ( activityId == INTIMACY_ACTIVITY_ID )
            {
                // A new run of the activity invalidates the old tips and selection, and
                // reqIntimacy fetches fresh state through retIntimacy.
                _resetRedTip();
                if ( null != HotfixAccountSettingMgr.instance.hotfixAccountSetting )
                    HotfixAccountSettingMgr.instance.hotfixAccountSetting.setIntimacyActivitySelectConsortId( 0 );
                reqIntimacy();
            }
        }

        /// <summary>
        /// Recomputes the achievement tip only when the changed achievement belongs to this
        /// activity.
        /// </summary>
        private void _onAchieveChg( params object[] _params )
        {
            if ( _params == null || _params.Length == 0 )
                return;

            Int64 _achieveId = (Int64)_params[0];

            CommonActivityAchieveInfo _info = NPPlayer.instance.commonActivityComponent.getAchievementInfo( _achieveId );
            if ( _info != null && _info.AchievementRef != null && _info.AchievementRef.activity_id == INTIMACY_ACTIVITY_ID )
                _calAchieveRedTip();
        }

        private void _onActivityClose( params object[] _obj )
        {
            if ( _obj == null || _obj.Length == 0 )
                return;

            // The first parameter must be a boxed long. Closing resets the reward count, the tips
            // and the selection, but keeps the bracelet list and the romantic value.
            if ( (long)_obj[0] == INTIMACY_ACTIVITY_ID )
            {
                _m_iRewardCount = 0;
                _resetRedTip();
                if ( null != HotfixAccountSettingMgr.instance.hotfixAccountSetting )
                    HotfixAccountSettingMgr.instance.hotfixAccountSetting.setIntimacyActivitySelectConsortId( 0 );
            }
        }

        //背包添加道具
        private void _onAddBagItem( params object[] _obj )
        {
            // The first parameter must be a BagItem. The early return on a null jewel id list
            // stops any work after clear.
            if ( null == _obj || _obj.Length == 0 || null == _m_lJewelIdList )
                return;

            BagItem _bagItem = (BagItem)_obj[0];
            if ( null == _bagItem ) return;
            // Each matching id triggers a retag. The necklace count below is recomputed for any
            // added item, jewel or not.
            for ( int i = 0; i < _m_lJewelIdList.Count; i++ )
            {
                if ( _bagItem.itemId == _m_lJewelIdList[i] )
                {
                    _calGOTOMakeRedTip_GetNewJewel();
                }
            }

            _calNecklaceRedTip();
        }

        //背包更新道具
        private void _onUpdateBagItem( params object[] _obj )
        {
            // Expects a BagItem and a boxed long count. A count of 0 or less returns early, so a
            // decrease recomputes neither the jewel tag nor the necklace count.
            if ( null == _obj || _obj.Length < 2 || null == _m_lJewelIdList )
                return;

            BagItem _bagItem = (BagItem)_obj[0];
            long _count = (long)_obj[1];

            if ( null == _bagItem || _count <= 0 ) return;

            //宝石数量增加
            for ( int i = 0; i < _m_lJewelIdList.Count; i++ )
            {
                if ( _count > 0 && _bagItem.itemId == _m_lJewelIdList[i] )
                {
                    _calGOTOMakeRedTip_GetNewJewel();
                }
            }

            _calNecklaceRedTip();
        }

        //刷新活动商店监听
        private void _onActivityShopRefresh( params object[] _objs )
        {
            if ( _objs == null || _objs.Length == 0 )
                return;
            // The first parameter must be a boxed long. Only this activity's shop changes retag
            // the shop tip.
            long _activityId = (long)_objs[0];
            if ( INTIMACY_ACTIVITY_ID == _activityId )
            {
                _calActivityShopRedTip();
            }
        }

        //活动商店数量监听
        private void _onActivityShopItemCountChg( params object[] _objs )
        {
            if ( _objs == null || _objs.Length == 0 )
                return;
            // Same filter as the refresh handler, applied when the activity's shop item counts
            // change.
            long _activityId = (long)_objs[0];
            if ( INTIMACY_ACTIVITY_ID == _activityId )
            {
                _calActivityShopRedTip();
            }
        }
        #endregion 广播响应
        #endregion 私有方法

        #region 通信相关
        #region 发送
        public void reqIntimacy()
        {
            // The reply is handled by retIntimacy, which fills the state and completes
            // initialization.
            NPGSClientListener.sendMsgByLog( new GC2GS_201_001_ReqIntimacy() );
        }
        public void reqMakeNecklace( long _makeCount, long _id )
        {
            NPGSClientListener.sendMsgByLog( new GC2GS_201_002_ReqMakeNecklace( _makeCount, _id ) );
        }
        public void reqDrawReward()
        {
            NPGSClientListener.sendMsgByLog( new GC2GS_201_003_ReqDrawReward() );
        }
        public void reqGiveBracelete( long _id, long _consortId )
        {
            NPGSClientListener.sendMsgByLog( new GC2GS_201_004_ReqGiveBracelete( _id, _consortId ) );
        }
        public void reqGiveNecklace( long _id, long _consortId )
        {
            NPGSClientListener.sendMsgByLog( new GC2GS_201_005_ReqGiveNecklace( _id, _consortId ) );
        }
        public void reqMakeBracelet( long _uniqueId, long _makeTimeMs )
        {
            // Opens a reconnecting overlay keyed by (201, 6). retMakeBracelet closes it with the
            // same pair.
            WCGSingleton<MGGame>.instance.openAddSceneReconnecting( 201, 6, 1.0f, 10.0f );
            NPGSClientListener.sendMsgByLog(new GC2GS_201_006_ReqMakeBracelet(_uniqueId, _makeTimeMs));
        }
        public void reqJewelList( long _id, bool _isFirst )
        {
            NPGSClientListener.sendMsgByLog( new GC2GS_201_011_ReqJewelList( _id, _isFirst ) );
        }
        public void reqStartMakeBracelet()
        {
            NPGSClientListener.sendMsgByLog( new GC2GS_201_012_ReqStartMakeBracelet() );
        }
        public void reqEndMakeBracelet()
        {
            NPGSClientListener.sendMsgByLog( new GC2GS_201_013_ReqEndMakeBracelet() );
        }
        #endregion 发送

        #region 接收
        /// <summary>
        /// The bracelet list is cleared and rebuilt, then sorted. The making info is replaced only
        /// when the message carries one, so an absent one keeps the previous value. The reward
        /// count is narrowed to int. Ends by setting isInited and calling setInitDone.
        /// </summary>
        public void retIntimacy( GS2GC_201_001_RetIntimacy _msg )
        {
            if ( null == _msg )
                return;

            _m_lRomanticValue = _msg.getIntimacy();
            _m_lBraceletInfoList.Clear();
            _msg.getBraceletList().ForEach( ( Intimacy_BraceletInfo _bracelet ) =>
            {
                _m_lBraceletInfoList.Add( new BraceletInfo( _bracelet ) );
            } );
            _m_lBraceletInfoList.Sort(sortBracelet);
            _m_iRewardCount = (int)_msg.getRewardCount();
            if ( null != _msg.getMakeBraceletInfo() )
                _m_mbiMakingBraceletInfo = new MakingBraceletInfo( _msg.getMakeBraceletInfo() );
            _m_rLastGradeRef = HotfixRefdataCoreMgr.instance.jewelScoreGradeCore.getRef( _msg.getGradeId() );

            _m_bIsInited = true;
            setInitDone();

            if ( _AALMonoMain.instance.showDebugOutput )
                Debug.Log( string.Format( "【{0}】[Hotfix] IntimacyComponent got server data, bracelet list count is : {1}", Time.frameCount, _m_lBraceletInfoList.Count ) );
        }

        public void retMakeNecklace( GS2GC_201_002_RetMakeNecklace _msg )
        {
            // On any error code, the error tip is shown and nothing else happens.
            if ( _msg.getErrCode() != (int)CommonEnum.ERROR_CODE.NONE )
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo( _msg.getErrCode() );
                return;
            }


            // On success the resulting item goes to the UI.
            ALPackage.ALMsgSys.SendMsg( HotfixMsgType.Intimacy_Get_Necklace, _msg.getResultItem() );
        }

        public void retDrawReward( GS2GC_201_003_RetDrawReward _msg )
        {
            // Only errors are handled. The reward count changes here only through retIntimacy and
            // onUpdateRewardCount.
            if ( _msg.getErrCode() != (int)CommonEnum.ERROR_CODE.NONE )
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo( _msg.getErrCode() );
                return;
            }
        }

        public void retGiveBracelete( GS2GC_201_004_RetGiveBracelete _msg )
        {
            if ( _msg.getErrCode() != (int)CommonEnum.ERROR_CODE.NONE )
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo( _msg.getErrCode() );
                return;
            }

            // The charm text is shown only for a positive gain. The bracelet list is not changed
            // here; it changes only in retIntimacy, addBracelete and removeBracelete.
            if ( 0 < _msg.getAddChm() )
            {
                string _s = WCGSingleton<TextTranslate>.instance.getLanguage( "#1_normal_get_item", WCGSingleton<TextTranslate>.instance.getLanguage( "#2_charm" ), _msg.getAddChm() );
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo( _s );
            }

            ALPackage.ALMsgSys.SendMsg( HotfixMsgType.Intimacy_Give_Bracelet );
        }

        public void retGiveNecklace( GS2GC_201_005_RetGiveNecklace _msg )
        {
            if ( _msg.getErrCode() != (int)CommonEnum.ERROR_CODE.NONE )
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo( _msg.getErrCode() );
                return;
            }

            // Same charm tip as for bracelets. The necklace tab count is then recomputed, since a
            // necklace was given away.
            if ( 0 < _msg.getAddChm() )
            {
                string _s = WCGSingleton<TextTranslate>.instance.getLanguage( "#1_normal_get_item", WCGSingleton<TextTranslate>.instance.getLanguage( "#2_charm" ), _msg.getAddChm() );
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo( _s );
            }

            _calNecklaceRedTip();
            ALPackage.ALMsgSys.SendMsg( HotfixMsgType.Intimacy_Give_Necklace );
        }

        public void retMakeBracelet( GS2GC_201_006_RetMakeBracelet _msg )
        {
            // Closed before the error check, so the overlay from reqMakeBracelet goes away on
            // failure too.
            WCGSingleton<MGGame>.instance.closeAddSceneReconnecting( 201, 6 );
            if ( _msg.getErrCode() != (int)CommonEnum.ERROR_CODE.NONE )
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo( _msg.getErrCode() );
                return;
            }

            // The last grade changes only when the bracelet is finished. The whole message is then
            // broadcast for the UI to read.
            if ( null != _msg && _msg.getIsFinish() )
                _m_rLastGradeRef = HotfixRefdataCoreMgr.instance.jewelScoreGradeCore.getRef( _msg.getGradeId() );

            ALPackage.ALMsgSys.SendMsg( HotfixMsgType.Intimacy_Make_Bracelet_Result, _msg );
        }

        public void retJewelList( GS2GC_201_011_RetJewelList _msg )
        {
            if ( _msg.getErrCode() != (int)CommonEnum.ERROR_CODE.NONE )
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo( _msg.getErrCode() );
                return;
            }

            // Forwards the jewel list and two flags to the UI unchanged.
            ALPackage.ALMsgSys.SendMsg( HotfixMsgType.Intimacy_Get_Jewel_Show_List, _msg.getShowJewelList(), _msg.getIsPositive(), _msg.getNextIsSpecial() );
        }

        public void retStartMakeBracelet( GS2GC_201_012_RetStartMakeBracelet _msg )
        {
            if ( _msg.getErrCode() != (int)CommonEnum.ERROR_CODE.NONE )
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo( _msg.getErrCode() );
                return;
            }

            // Stored so startTimeMs reports the server's start time for the current bracelet.
            _m_lStartTimeMs = _msg.getStartTimeMs();
        }

        public void retEndMakeBracelet( GS2GC_201_013_RetEndMakeBracelet _msg )
        {
            if ( _msg.getErrCode() != (int)CommonEnum.ERROR_CODE.NONE )
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo( _msg.getErrCode() );
                return;
            }

            // Unlike retMakeBracelet, a successful end always updates the last grade.
            if ( null != _msg )
                _m_rLastGradeRef = HotfixRefdataCoreMgr.instance.jewelScoreGradeCore.getRef( _msg.getGradeId() );

            ALPackage.ALMsgSys.SendMsg( HotfixMsgType.Intimacy_Make_Bracelet_Result_Manual, _msg );
        }

        public void updateMakeBracelete( GS2GC_201_050_OnUpdateMakeBracelete _msg )
        {
            // A missing info or a grade id of 0 both mean no bracelet in progress. The broadcast
            // then carries null.
            if ( null == _msg.getMakeBraceletInfo() || 0 == _msg.getMakeBraceletInfo().getGradeId() )
                _m_mbiMakingBraceletInfo = null;
            else
                _m_mbiMakingBraceletInfo = new MakingBraceletInfo( _msg.getMakeBraceletInfo() );
            ALPackage.ALMsgSys.SendMsg( HotfixMsgType.Intimacy_Update_Make_Bracelet, _m_mbiMakingBraceletInfo );
        }

        public void addBracelete( GS2GC_201_053_OnAddBracelete _msg )
        {
            // Recreates the list if clear has set it to null, then re-sorts so index 0 stays the
            // highest grade.
            if ( null == _m_lBraceletInfoList )
                _m_lBraceletInfoList = new List<BraceletInfo>();
            BraceletInfo _info = new BraceletInfo( _msg.getBraceletInfo() );
            _m_lBraceletInfoList.Add( _info );
            _m_lBraceletInfoList.Sort(sortBracelet);
            _calBraceletRedTip();
            ALPackage.ALMsgSys.SendMsg( HotfixMsgType.Intimacy_Add_Bracelete, _info );
        }

        public void removeBracelete( GS2GC_201_054_OnRemoveBracelete _msg )
        {
            // Does nothing if there are no bracelets. RemoveAll drops every entry with the given
            // id, then the tab count is updated.
            if ( null == _m_lBraceletInfoList || _m_lBraceletInfoList.Count == 0 )
                return;
            _m_lBraceletInfoList.RemoveAll( ( BraceletInfo _item ) => { return _item.id == _msg.getBraceletId(); } );
            _calBraceletRedTip();
            ALPackage.ALMsgSys.SendMsg( HotfixMsgType.Intimacy_Remove_Bracelete, _msg.getBraceletId() );
        }

        /// <summary>
        /// Narrowed to Int32. A positive count sends the add-reward message and 0 or less sends the
        /// remove one, before the entrance tip is recomputed.
        /// </summary>
        public void onUpdateRewardCount( Int64 _rewardCount )
        {
            _m_iRewardCount = (Int32)_rewardCount;
            if ( _m_iRewardCount > 0 )
                ALPackage.ALMsgSys.SendMsg( HotfixMsgType.Intimacy_Add_Reward_List );
            else
                ALPackage.ALMsgSys.SendMsg( HotfixMsgType.Intimacy_Remove_Reward_List );
            _calEntranceRedTip();
        }

        public void onUpdateRomantic( GS2GC_201_060_OnUpdateRomantic _msg )
        {
            // The new value is always broadcast. Only a rise shows a gain tip and refreshes the
            // rank; for example 120 to 150 shows 30, while 150 to 140 only broadcasts.
            Int64 _oRomanticValue = _m_lRomanticValue;
            _m_lRomanticValue = _msg.getRomantic();
            ALPackage.ALMsgSys.SendMsg( HotfixMsgType.Intimacy_Update_Romantic, _m_lRomanticValue );

            long _updateValue = _m_lRomanticValue - _oRomanticValue;
            if ( _updateValue > 0 )
            {
                _AT_AdditionUIScene<GUIAddSceneGainTips>.instance.showTip( WCGSingleton<TextTranslate>.instance.getLanguage( "#1_add_romantic_value", _updateValue ) );
                NPPlayer.instance.commonRankComp.reqSimpleRankInfo( ROMANTIC_RANK_ID );
            }
        }
        #endregion 接收
        #endregion 通信相关
    }

    /// <summary>
    /// A snapshot of one server bracelet record. The grade reference and icon are resolved once, in
    /// the constructor, and do not follow later reference data changes.
    /// </summary>
    public class BraceletInfo
    {
        private Int64 _m_lId;
        private Int64 _m_lMakeTimeMs;
        private JewelScoreGradeRefObj _m_rGradeRef;
        private GSpriteIndex _m_sSpriteIndex;
        private Int64 _m_lGradeId;

        public BraceletInfo( Intimacy_BraceletInfo _data )
        {
            _m_lId = _data.getId();
            _m_lMakeTimeMs = _data.getMakeTimeMs();
            _m_lGradeId = _data.getGradeId();
            _m_rGradeRef = HotfixRefdataCoreMgr.instance.jewelScoreGradeCore.getRef( _m_lGradeId );
            // If no grade reference matches the id, the icon stays unset and ScoreGradeRef is
            // null, while GradeId still holds the raw id used for sorting.
            if ( null != _m_rGradeRef )
                _m_sSpriteIndex = NPGCommon.getItemIcon( _m_rGradeRef.bracelet );
        }

        /// <summary>
        /// 唯一ID
        /// </summary>
        public Int64 id
        {
            get { return _m_lId; }
            set { _m_lId = value; }
        }

        /// <summary>
        /// 制作时间
        /// </summary>
        public Int64 makeTimeMs
        {
            get { return _m_lMakeTimeMs; }
            set { _m_lMakeTimeMs = value; }
        }

        public GSpriteIndex icon
        {
            get { return _m_sSpriteIndex; }
        }

        /// <summary>
        /// 奖励等级
        /// </summary>
        public JewelScoreGradeRefObj ScoreGradeRef
        {
            get { return _m_rGradeRef; }
        }

        /// <summary>
        /// 奖励等级
        /// </summary>
        public Int64 GradeId
        {
            get { return _m_lGradeId; }
        }
    }

    /// <summary>
    /// Pairs a long index with a Transform. Both are set by the constructor and stay public and
    /// writable.
    /// </summary>
    public class JewelPosition
    {
        public long index;
        public Transform transform;
        public JewelPosition( long _index, Transform _transform )
        {
            index = _index;
            transform = _transform;
        }
    }
}
