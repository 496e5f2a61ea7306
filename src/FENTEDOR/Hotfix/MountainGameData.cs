/*
 * Holds the client's copy of the mountain activity state: blocks for pole sections, finished
 * poles, gift count, faith and current hero id. Each update method changes one part and broadcasts
 * it through ALMsgSys for listeners. updateDate applies a full server reply by calling the same
 * methods, so a full refresh also fires the gift, faith, pole and section messages, though the
 * hero id is set directly without one. The pole list is re-sorted by ascending score after every
 * insert, while blocks keep their arrival order.
 */
using System.Collections.Generic;
using ALPackage;
using Hotfix.GS2GC.p200_MountainOp;
using Hotfix.HotfixCommon;

namespace FENTEDOR.Hotfix
{
    public class MountainGameData
    {
        private long _m_activityId;
        private CommonActivityInfo _m_activityInfo;
        /// <summary>
        /// Both lists are created once and only cleared or changed in place, so references handed
        /// out through BlockList, PoleList or the messages keep seeing later changes.
        /// </summary>
        private List<Block> _m_blockList = new List<Block>();
        private List<PoleInfo> _m_poleList = new List<PoleInfo>();
        private int          _m_curGiftCount;
        private int          _m_curFaith;
        private long         _m_curHeroId;

        public long ActivityId
        {
            get
            {
                return _m_activityId;
            }
        }

        public CommonActivityInfo ActivityInfo
        {
            get
            {
                return _m_activityInfo;
            }
        }

        public int CurGiftCount
        {
            get
            {
                return _m_curGiftCount;
            }
        }

        public int CurFaith
        {
            get
            {
                return _m_curFaith;
            }
        }

        /// <summary>
        /// 柱子材料列表
        /// </summary>
        public List<Block> BlockList
        {
            get
            {
                return _m_blockList;
            }
        }

        /// <summary>
        /// 造好的柱子列表
        /// </summary>
        public List<PoleInfo> PoleList
        {
            get
            {
                return _m_poleList;
            }
        }

        public long CurHeroId
        {
            get
            {
                return _m_curHeroId;
            }
        }

        /// <summary>
        /// 刷新數據
        /// </summary>
        public void updateDate(GS2GC_200_001_RetMountainInfo _info)
        {
            _m_activityId = _info.getActivityId();
            // The activity info is looked up again on every full refresh rather than kept from an
            // earlier one.
            _m_activityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(_m_activityId);
            _m_curHeroId = _info.getCurHeroId();
            updateGif(_info.getCurGiftCount());
            updateFaith(_info.getCurFaith());
            updateItem(_info.getPoles());
            updatePoleSection(_info.getPoleSections());
        }

        /// <summary>
        /// 刷新柱子材料
        /// </summary>
        public void updatePoleSection(List<Mount_PoleSection> _infoList)
        {
            // A null list leaves the old blocks in place and sends nothing; a non-null list, even
            // an empty one, replaces them all and fires message 2003.
            if (_infoList != null)
            {
                _m_blockList.Clear();
                for (int i = 0; i < _infoList.Count; ++i)
                {
                    _m_blockList.Add(new Block(_infoList[i]));
                }
                ALMsgSys.SendMsg(2003, new object[] { _m_blockList });
            }
        }

        /// <summary>
        /// 添加柱子材料
        /// </summary>
        public void addPoleSection(Mount_PoleSection _info)
        {
            if (null != _info)
            {
                _m_blockList.Add(new Block(_info));
                ALMsgSys.SendMsg(2003, new object[] { _m_blockList });

            }
        }

        /// <summary>
        /// 清空柱子材料
        /// </summary>
        public void clearPoleSections()
        {
            if (null != _m_blockList)
            {
                _m_blockList.Clear();
                ALMsgSys.SendMsg(2003, new object[] { _m_blockList });
            }
        }

        /// <summary>
        /// 刷新正在派遣的道具ID
        /// </summary>
        public void updateCurDispatchHero(long _heroId)
        {
            _m_curHeroId = _heroId;
            ALMsgSys.SendMsg(HotfixMsgType.Mountain_Dispatch_Hero_update, new object[] { _m_blockList });
        }

        /// <summary>
        /// 刷新柱子列表
        /// </summary>
        public void updateItem(List<Mount_Pole> _infoList)
        {
            if (_infoList != null)
            {
                _m_poleList.Clear();
                for (int i = 0; i < _infoList.Count; ++i)
                {
                    _m_poleList.Add(new PoleInfo(_infoList[i]));
                }
                // Ascending by score, the same order sortPole gives; List.Sort is not stable, so
                // poles with equal scores may come out in any order.
                _m_poleList.Sort((PoleInfo _a, PoleInfo _b) => { return _a.Score.CompareTo(_b.Score); });

                ALMsgSys.SendMsg(HotfixMsgType.Mountain_Pole_Update, new object[] { _m_poleList });
            }
        }

        /// <summary>
        /// 添加柱子
        /// </summary>
        public void addPole(Mount_Pole _info)
        {
            if (null != _info)
            {
                _m_poleList.Add(new PoleInfo(_info));
                _m_poleList.Sort(PoleInfo.sortPole);
                ALMsgSys.SendMsg(HotfixMsgType.Mountain_Pole_Update, new object[] { _m_poleList });
            }
        }

        /// <summary>
        /// 移除柱子
        /// </summary>
        public void removePole(long _poleId)
        {
            // Removes only the first pole with a matching id; the update message is sent even when
            // no pole matched.
            for (int i = 0; i < _m_poleList.Count; ++i)
            {
                if (_m_poleList[i].Id == _poleId)
                {
                    _m_poleList.RemoveAt(i);
                    break;
                }
            }

            ALMsgSys.SendMsg(HotfixMsgType.Mountain_Pole_Update, new object[] { _m_poleList });
        }

        /// <summary>
        /// 刷新祭品值
        /// </summary>
        public void updateFaith(int _curValue)
        {
            _m_curFaith = _curValue;
            ALMsgSys.SendMsg(HotfixMsgType.Mountain_Faith_upd, new object[] { _m_curFaith });
        }

        /// <summary>
        /// 刷新月神赐予次数
        /// </summary>
        public void updateGif(int _curValue)
        {
            _m_curGiftCount = _curValue;
            ALMsgSys.SendMsg(HotfixMsgType.Mountain_Gif_upd, new object[] { _m_curGiftCount });

            // The box tip count mirrors the gift count, e.g. a gift count of 3 gives a tip count
            // of 3.
            RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_BOX, _m_curGiftCount);
        }
    }
}
