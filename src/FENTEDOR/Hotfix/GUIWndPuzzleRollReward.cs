/*
 * Plays back a puzzle roll's rewards. The window receives a list of one-roll results, flattens
 * every gained item into show data tagged with its roll's buff type, and sizes the grid and frame
 * to the item count. A timed task then reveals one pooled item per tick and scrolls to the bottom.
 * A banner shows how many rolls had the DOUBLE buff. On hide, the items go back to the pool, and
 * the buff gained by the last roll decides what happens next. A DOUBLE or TREASURE_BOX buff queues
 * a special-incident window whose callback broadcasts the line and event effect messages; any
 * other buff broadcasts the line message right away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALPackage;
using Common;
using Hotfix.HotfixCommon;
using Hotfix.HotfixEnum;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Builds the roll reward window with the asset path, object name and layer it is given.
    /// </summary>
    public class GUIWndPuzzleRollReward_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath,
            string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndPuzzleRollReward(_assetPath,
                _objName, _layer);
        }
    }

    public class GUIWndPuzzleRollReward : NPGGUIWndCustom
    {
        public RectTransform itemParent; //!< 道具父节点
        public GUIMonoSkin prefabBuffLuckItem; //!< buff好运道具mono
        public GridLayoutGroup gridLayoutGroup; //组件

        public RectTransform wndRect; //实际窗口大小

        public RectTransform gridRect; //!< grid 大小

        public MGScrollRect scrollRect; //!< 滚动

        public GameObject goBuffShow; //!< buffKuang

        public TextEx textBuff; //!< 文本

        /// <summary>
        /// Layout values below are read in `_onWndInitDoneMG`. A zero value for `maxLine`,
        /// `columnCount` or `lineHeight` is replaced there with a default.
        /// </summary>
        public int maxLine; //!< 窗口最大行

        public int columnCount; //!< 列数

        public float cutTime; //!< 任务间隔时间

        public float lineHeight; //!< 一行的高度

        public float additionHeight; //!< 额外的高度

        public float buffHeight; //!< buff的高度

        private GUIPuzzleBuffRoolRewardItemWndCache
                        _m_cacheItem; //!< 缓存

        private List<GUIWndPuzzleRollRewardItem>
            _m_PuzzleRollRewardItemList; //!< 已经添加的pool

        private EPuzzleBuffType _m_gainBuffType; //奖励的buff

        private NPMonoTaskTimerAction _m_ftFrameTask; //!< 任务

        /// <summary>
        /// The position in `_m_dataList` of the next item to reveal. It is set back to 0 when all
        /// items are shown, on hide and on discard.
        /// </summary>
        private int _m_curShowIndex; //!< 当前显示的索引

        private List<Puzzle_OneRoleResult> _m_puzzleResultList; //每一轮结果

        private List<PuzzleItemShowData>
            _m_dataList = new List<PuzzleItemShowData>(); //数据列表

        public GUIWndPuzzleRollReward(string _monoAssetPath, string _monoObjName,
            EALUIWndLayer _layer = EALUIWndLayer.THREE_SETUP_LAYER)
            : base(_monoAssetPath, _monoObjName, _layer) { }

        protected override void _onShowWnd(object _customParam)
        {
            // The buff is reset before the parameter checks, so a show that returns early does not
            // replay an earlier buff effect on hide.
            _m_gainBuffType = EPuzzleBuffType.NONE;
            if (_customParam == null)
            {
                return;
            }
            if (_m_dataList != null)
            {
                _m_dataList.Clear();
            }
            _m_puzzleResultList =
                _customParam as List<Puzzle_OneRoleResult>;

            if (_m_puzzleResultList == null ||
                _m_puzzleResultList.Count == 0)
            {
                return;
            }
            // Each result with the DOUBLE buff adds one. The total drives the banner text and the
            // extra frame height.
            int doubleBuffCount = 0;
            foreach (var result in _m_puzzleResultList)
            {
                if (result != null)
                {
                    if (result.getBuffType() == EPuzzleBuffType.DOUBLE)
                    {
                        doubleBuffCount++;
                    }
                }
            }

            // Only the last result's gained buff is remembered, and it decides the effect played
            // on hide.
            Puzzle_OneRoleResult lastOne = _m_puzzleResultList.GetLast();
            if (lastOne != null)
            {
                if (lastOne.getGainBuff() != null)
                {
                    //获取到buff
                    _m_gainBuffType = lastOne.getGainBuff().getBuffType();
                }
            }

            // Show data keeps the order of the results, and within each result the order of its
            // gained items.
            for (int i = 0; i < _m_puzzleResultList.Count; i++)
            {
                Puzzle_OneRoleResult result = _m_puzzleResultList[i];
                if (result != null)
                {
                    foreach (var commonItem in result.getGainItemList())
                    {
                        PuzzleItemShowData data =
                            new PuzzleItemShowData(
                                commonItem,
                                result.getBuffType());
                        _m_dataList.Add(data);
                    }
                }
            }

            if (doubleBuffCount > 0)
            {
                ALUGUICommon.setLabelTxt(textBuff,
                    WCGSingleton<TextTranslate>.instance.getLanguage(
                        "#1_puzzle_getRewardBuffNum_tip",
                        doubleBuffCount));
                ALUGUICommon.setGameObjEnable(goBuffShow, true);
            }
            else
            {
                ALUGUICommon.setGameObjEnable(goBuffShow, false);
            }

            // Example with 5 columns, 2 max lines and a line height of 200: 7 items need 2 rows,
            // giving 400. 12 items need 3 rows, capped at 2, also giving 400. The frame is that
            // height plus `additionHeight`, plus `buffHeight` when any DOUBLE roll exists.
            if (null != gridRect && null != gridLayoutGroup)
            {
                int count = _m_dataList.Count;
                gridRect.SetSizeWithCurrentAnchors(
                    RectTransform.Axis.Vertical,
                    _calcGridHeight(count));

                if (null != wndRect)
                {
                    float height = _calcGridHeight(count) + additionHeight;
                    if (doubleBuffCount > 0)
                    {
                        height += buffHeight;
                    }
                    wndRect.SetSizeWithCurrentAnchors(
                        RectTransform.Axis.Vertical,
                        height);
                }

                // More than one row fills from the left. A single partial row, such as 3 of 5
                // columns, is centered.
                if (count > columnCount)
                {
                    gridLayoutGroup.childAlignment = TextAnchor.UpperLeft;
                }
                else
                {
                    gridLayoutGroup.childAlignment = TextAnchor.UpperCenter;
                }
            }
            // The reveal starts only after the layout has been sized for the full item count.
            _initTask();
        }
        private void _initTask()
        {
            // Any earlier task is discarded first, so a repeat show never runs two reveal tasks at
            // once.
            _discardTask();
            
            _m_ftFrameTask = NPMonoTaskTimerAction.makeFrameTask(
                updateRemainSec, cutTime);
        }

        private void _discardTask()
        {
            if (_m_ftFrameTask != null)
            {
                _m_ftFrameTask.discard();
            }
            _m_ftFrameTask = null;
        }
        /// <summary>
        /// Each call reveals the item at `_m_curShowIndex`. Once every item is shown, the next call
        /// stops the task and resets the index. Example: with 3 items, calls one to three show
        /// positions 0, 1 and 2, and the fourth call ends the task.
        /// </summary>
        public void updateRemainSec()
        {
            if (gridRect == null || _m_dataList == null ||
                _m_dataList.Count <= _m_curShowIndex)
            {
                _discardTask();
                _m_curShowIndex = 0;
                return;
            }
            GUIWndPuzzleRollRewardItem item =
               _m_cacheItem.popItem();

            _m_PuzzleRollRewardItemList.Add(item); //添加到已经显示的列表里


            item.rectTransform.SetParent(itemParent);

            item.rectTransform.localPosition = Vector3.zero;
            item.rectTransform.localScale = Vector3.one;

            GameObject go = item.getGameObj();
            if (null != go && null != go.transform)
            {
                go.transform.SetAsLastSibling();
            }

            item.showWnd();
            item.setInfo(
                _m_dataList[_m_curShowIndex].commonItemInfo,
                _m_dataList[_m_curShowIndex].puzzleBuffType);
            _m_curShowIndex++;
            // The scroll to the bottom waits until the next update, so it happens after the newly
            // added child has been laid out.
            MGTask.doInNextUpdate(() =>
            {
                if (scrollRect != null)
                {
                    scrollRect.verticalNormalizedPosition = 0f;
                }
            });
        }
        private float _calcGridHeight(int _itemCount)
        {
            // The row count is the item count divided by the column count, rounded up and capped
            // at `maxLine`, then multiplied by `lineHeight`. Zero items give zero height.
            int height = (int)Math.Ceiling(_itemCount / (float)columnCount);

            if (height > maxLine)
            {
                height = maxLine;
            }
            return height * lineHeight;
        }
        /// <summary>
        /// Stops the reveal and returns every revealed item to the cache before the buff effects
        /// run.
        /// </summary>
        protected override void _onHideWndMG()
        {
            _discardTask();
            _m_curShowIndex = 0;
            if (_m_PuzzleRollRewardItemList != null)
            {
                for (int i = 0; i < _m_PuzzleRollRewardItemList.Count; i++)
                {
                    _m_cacheItem.pushBackCacheItem(
                        _m_PuzzleRollRewardItemList[i]);
                }
                _m_PuzzleRollRewardItemList.Clear();
            }
            //看是否获得了一些buff 双倍等 
            //进行表现并且排队 
            if (EPuzzleBuffType.DOUBLE == _m_gainBuffType)    //双倍
            {
                // The effects run through the queued special-incident window. Its parameter list
                // carries the buff type and this action.
                Action doubleAction = () =>
                {
                    _showLineSfx();
                    _showEventSfx(EPuzzleBuffType.DOUBLE);
                };
                List<object> paramList =
                    new List<object>() { EPuzzleBuffType.DOUBLE, doubleAction };

                NPGGUICustomWndQueueNode queueNode =
                    new NPGGUICustomWndQueueNode(
                        "gui/act/puzzle.unity3d",
                        "win_puzzle_special_incident",
                        EALUIWndLayer.FOUR_LEADER_LAYER_NEW_SELF, paramList, 0,
                        null, true);
                NPGUIQueueMgr.instance.AddNode(queueNode);
            }
            else if (EPuzzleBuffType.TREASURE_BOX == _m_gainBuffType) //金宝箱
            {
                Action treasureAction = () =>
                {
                    _showLineSfx();
                    _showEventSfx(EPuzzleBuffType.TREASURE_BOX);
                };
                List<object> paramList =
                    new List<object>() { EPuzzleBuffType.TREASURE_BOX, treasureAction };

                NPGGUICustomWndQueueNode queueNode =
                    new NPGGUICustomWndQueueNode(
                        "gui/act/puzzle.unity3d",
                        "win_puzzle_special_incident",
                        EALUIWndLayer.FOUR_LEADER_LAYER_NEW_SELF, paramList, 0,
                        null, true);
                NPGUIQueueMgr.instance.AddNode(queueNode);
            }
            else
            {
                // With no DOUBLE or TREASURE_BOX buff, only the line effect is broadcast, and it
                // happens straight away.
                _showLineSfx();
            }
        }
        //！广播
        private void _showLineSfx()
        {
            // Gathers the cube ids of results that opened their map for the first time. The
            // message is sent only if at least one exists.
            if (_m_puzzleResultList != null)
            {
                List<long> lineList = new List<long>();
                foreach (var result in _m_puzzleResultList)
                {
                    if (result.getIsFirstOpenMap())
                    {
                        lineList.Add(result.getCubeId());
                    }
                }
                if (lineList.Count > 0)
                {
                    ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_LINE_REWARD_SHOW,
                        new object[] { lineList });
                }
            }
        }
        //！广播
        private void _showEventSfx(EPuzzleBuffType _puzzleBuff)
        {
            ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_EVENT_SFX_SHOW,
                        new object[] { _puzzleBuff });
        }
        /// <summary>
        /// Stops the reveal task. Revealed items stay in the list until hide or discard returns
        /// them.
        /// </summary>
        protected override void _onReset()
        {
            _discardTask();
        }

        protected override void _onDiscard()
        {
            _discardTask();
            _m_curShowIndex = 0;
            if (_m_PuzzleRollRewardItemList != null)
            {
                for (int i = 0; i < _m_PuzzleRollRewardItemList.Count; i++)
                {
                    _m_cacheItem.pushBackCacheItem(
                        _m_PuzzleRollRewardItemList[i]);
                }
                _m_PuzzleRollRewardItemList.Clear();
            }
            if (_m_cacheItem != null)
                _m_cacheItem.discard();
            _m_cacheItem = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            itemParent = wnd.GetSingleProperty("itemParent") as RectTransform;
            prefabBuffLuckItem = wnd.GetSingleProperty("prefabBuffLuckItem") as GUIMonoSkin;
            gridLayoutGroup = wnd.GetSingleProperty("gridLayoutGroup") as GridLayoutGroup;
            wndRect = wnd.GetSingleProperty("wndRect") as RectTransform;
            gridRect = wnd.GetSingleProperty("gridRect") as RectTransform;
            scrollRect = wnd.GetSingleProperty("scrollRect") as MGScrollRect;
            goBuffShow = wnd.GetSingleProperty("goBuffShow") as GameObject;
            textBuff = wnd.GetSingleProperty("textBuff") as TextEx;
            maxLine = wnd.GetSingleIntProperty("maxLine");
            columnCount = wnd.GetSingleIntProperty("columnCount");
            cutTime = wnd.GetSingleFloatProperty("cutTime");
            lineHeight = wnd.GetSingleFloatProperty("lineHeight");
            additionHeight = wnd.GetSingleFloatProperty("additionHeight");
            buffHeight = wnd.GetSingleFloatProperty("buffHeight");
            if (_m_cacheItem == null)
            {
                _m_cacheItem = new
                    GUIPuzzleBuffRoolRewardItemWndCache(3, 100);
                _m_cacheItem.init(prefabBuffLuckItem);
            }
            _m_PuzzleRollRewardItemList =
                new List<GUIWndPuzzleRollRewardItem>();
            // Defaults for zero values are 5 columns, 2 lines and a line height of 200. The column
            // default also keeps `_calcGridHeight` from dividing by zero.
            if (columnCount == 0)
            {
                columnCount = 5;
            }
            if (maxLine == 0)
            {
                maxLine = 2;
            }
            if (0 == lineHeight)
            {
                lineHeight = 200;
            }
        }
    }
}
