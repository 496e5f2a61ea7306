/*
 * Shows the rewards of one or more puzzle rolls as a grid that fills in one item at a time. On
 * show, a non-empty result list is flattened into per-item display data, the grid and window are
 * sized to at most maxLine rows, and a timer task is started. Each tick of that task pops an item
 * window from a cache, fills it and scrolls the view. On hide, the popped items go back to the
 * cache. Then, depending on the buff gained by the last result, either a special-incident window
 * is queued with a callback that sends the line and buff messages, or the line message is sent at
 * once.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using Common;
using Hotfix;
using Hotfix.HotfixCommon;
using Hotfix.HotfixEnum;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndCrystalPuzzleRollReward : NPGGUIWndCustom
    {
        /// <summary>
        /// Scene references, filled from the window's named properties in _onWndInitDoneMG.
        /// </summary>
        public RectTransform           itemParent;
        public GUIMonoSkin             prefabBuffLuckItem;
        public GridLayoutGroup         gridLayoutGroup;
        public RectTransform           wndRect;
        public RectTransform           gridRect;
        public MGScrollRect            scrollRect;
        public GameObject              goBuffShow;
        public TextEx                  textBuff;
    
        /// <summary>
        /// Layout and timing settings read from named properties. columnCount, maxLine and
        /// lineHeight fall back to 5, 2 and 200 when they read 0, while cutTime, additionHeight and
        /// buffHeight keep whatever is read.
        /// </summary>
        public int maxLine;
        public int columnCount;
        public float cutTime;
        public float lineHeight;
        public float additionHeight;
        public float buffHeight;

        /// <summary>
        /// Pool of reward item windows, created once in _onWndInitDoneMG and discarded only in
        /// _onDiscard.
        /// </summary>
        private GUICrystalPuzzleBuffRoolRewardItemWndCache   _m_cacheItem;
        /// <summary>
        /// Items popped from _m_cacheItem during a show, kept so that hide and discard can push
        /// every one back.
        /// </summary>
        private List<GUIWndCrystalPuzzleRollRewardItem>      _m_PuzzleRollRewardItemList;
        /// <summary>
        /// Buff gained by the last result of the current show; _onHideWndMG uses it to decide
        /// whether a special-incident window is queued.
        /// </summary>
        private EPuzzleBuffType                              _m_gainBuffType;
        /// <summary>
        /// Task that drives updateRemainSec. At most one exists, because _initTask discards the old
        /// one first.
        /// </summary>
        private NPMonoTaskTimerAction                        _m_ftFrameTask;
    
        /// <summary>
        /// Index into _m_dataList of the next entry to reveal. It is reset to 0 when every entry
        /// has been shown, on hide and on discard, but not at show time.
        /// </summary>
        private int                                              _m_curShowIndex;
        private List<PuzzleItemShowData>                         _m_dataList = new List<PuzzleItemShowData>();
        /// <summary>
        /// Results of the last show, read again on hide to find maps opened for the first time.
        /// </summary>
        private List<Puzzle_OneRoleResult>                       _m_puzzleResultList;
        
        public GUIWndCrystalPuzzleRollReward(string _monoAssetPath, string _monoObjName, ALPackage.EALUIWndLayer _layer = ALPackage.EALUIWndLayer.LAYER_FRONT) 
            : base(_monoAssetPath, _monoObjName, _layer) {}

        protected override void _onShowWnd(object _customParam)
        {
            // Reset before the null check, so a show without a parameter leaves no buff for hide
            // to act on.
            _m_gainBuffType = EPuzzleBuffType.NONE;
            if (null == _customParam)
                return;
            if (_m_dataList != null)
                _m_dataList.Clear();
            
            // A parameter of any other type becomes null through the cast and ends the show here,
            // the same as an empty list.
            _m_puzzleResultList = _customParam as List<Puzzle_OneRoleResult>;
            if (_m_puzzleResultList == null || _m_puzzleResultList.Count == 0)
                return;

            // Counts the results carrying the DOUBLE buff; the count drives the tip text and the
            // extra buffHeight.
            int dubleCnt = 0;
            foreach (var item in _m_puzzleResultList)
            {
                if (item == null)
                    continue;
                if (item.getBuffType() == EPuzzleBuffType.DOUBLE)
                    dubleCnt++;
            }

            // Only the last result's gained buff is kept; gained buffs on earlier results are
            // ignored.
            var lastItem = _m_puzzleResultList.GetLast();
            if (lastItem != null && lastItem.getGainBuff() != null)
            {
                _m_gainBuffType = lastItem.getGainBuff().getBuffType();
            }

            // Flattens every gained item of every result into one list in result order, each
            // tagged with its own result's buff type. For example, results with 2 and 3 items give
            // 5 entries.
            for (int i = 0; i < _m_puzzleResultList.Count; i++)
            {
                var oneResult = _m_puzzleResultList[i];
                if (oneResult == null)
                    continue;

                foreach (var item in oneResult.getGainItemList())
                {
                    var itemShow = new PuzzleItemShowData(item, oneResult.getBuffType());
                    _m_dataList.Add(itemShow);
                }
            }
            
            // 奖励触发了幸运块，进行提示
            if (dubleCnt > 0)
            {
                // The tip is translated with the DOUBLE count as its argument.
                ALUGUICommon.setLabelTxt(textBuff, WCGSingleton<TextTranslate>.instance.getLanguage("#1_puzzle_getRewardBuffNum_tip", dubleCnt));
                ALUGUICommon.setGameObjEnable(goBuffShow, true);
            }
            else
            {
                ALUGUICommon.setGameObjEnable(goBuffShow, false);
            }

            // Sizing is skipped when the grid rect or layout group is missing, but the reveal task
            // still starts.
            if (null != gridRect && null != gridLayoutGroup)
            {
                int cnt = _m_dataList.Count;
                // Example: 12 items with 5 columns, maxLine 2 and lineHeight 200 give ceil(12/5) =
                // 3 rows, clamped to 2, so the grid is 400 high.
                gridRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _calcGridHeight(cnt));

                if (null != wndRect)
                {
                    // The window gets the grid height plus additionHeight, plus buffHeight when
                    // the DOUBLE tip shows; in the example above that is 400 + additionHeight (+
                    // buffHeight).
                    float height = _calcGridHeight(cnt) + additionHeight;
                    if (dubleCnt > 0)
                    {
                        height += buffHeight;
                    }
                    wndRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
                }

                // Items that fit on one row are centred, e.g. 3 items with 5 columns; from the
                // second row on, alignment is to the left.
                gridLayoutGroup.childAlignment = cnt <= columnCount ? TextAnchor.MiddleCenter : TextAnchor.MiddleLeft;
            }
            
            // No item is placed here; the task reveals them one per tick.
            _initTask();
        }

        private void _initTask()
        {
            // Any task left from an earlier show is stopped first, so two tasks never feed the
            // same grid.
            _discardTask();
            _m_ftFrameTask = NPMonoTaskTimerAction.makeFrameTask(updateRemainSec, cutTime);
        }
        
        private void _discardTask()
        {
            if (_m_ftFrameTask != null)
                _m_ftFrameTask.discard();
            _m_ftFrameTask = null;
        }
        
        public void updateRemainSec()
        {
            // Stops once every entry has been revealed, or when the grid rect is missing, and
            // rewinds the index. With 5 entries, the sixth call lands here.
            if (gridRect == null || _m_dataList == null || _m_dataList.Count <= _m_curShowIndex)
            {
                _discardTask();
                _m_curShowIndex = 0;
                return;
            }

            // Each tick takes one window from the pool and records it so it can be returned on
            // hide.
            var item = _m_cacheItem.popItem();
            _m_PuzzleRollRewardItemList.Add(item);
            item.rectTransform.SetParent(this.itemParent);
            item.rectTransform.localPosition = Vector3.zero;
            item.rectTransform.localScale = Vector3.one;
            // 最后显示的层级最高
            var child = item.getGameObj();
            if (null != child && null != child.transform)
            {
                child.transform.SetAsLastSibling();
            }
            item.showWnd();
            // The entry at the current index fills the item before the index advances, so entries
            // appear in list order.
            item.setInfo(_m_dataList[_m_curShowIndex].commonItemInfo, _m_dataList[_m_curShowIndex].puzzleBuffType);
            _m_curShowIndex++;
            
            // 每次显示时滚动，要在下一帧布局完后，才准确滚动，否则可能向下滚一次显示不全
            MGTask.doInNextUpdate(() =>
            {
                if (scrollRect != null)
                {
                    scrollRect.verticalNormalizedPosition = 0;
                }
            });
        }
        
        private float _calcGridHeight(int _itemCount)
        {
            // Float division before Ceiling makes a partial row count as a whole one: 6 items over
            // 5 columns is 1.2, rounded up to 2 rows.
            int lineCnt = (int)Math.Ceiling((float)_itemCount / columnCount);
            // Capped at maxLine, so the grid never grows past that many rows however many items
            // there are.
            if (lineCnt > maxLine)
            {
                lineCnt = maxLine;
            }
            return lineCnt * lineHeight;
        }

        protected override void _onHideWndMG()
        {
            // The task stops first, so no tick can pop an item after the list below has been
            // returned to the pool.
            _discardTask();
            _m_curShowIndex = 0;
            if (_m_PuzzleRollRewardItemList != null)
            {
                // Every popped item goes back to the pool and the list is emptied; nothing is
                // discarded here.
                for (int i = 0; i < _m_PuzzleRollRewardItemList.Count; i++)
                {
                    this._m_cacheItem.pushBackCacheItem(this._m_PuzzleRollRewardItemList[i]);
                }
                this._m_PuzzleRollRewardItemList.Clear();
            }
            
            // 处理双倍或生产buff
            if (_m_gainBuffType == EPuzzleBuffType.DOUBLE)
            {
                // DOUBLE queues the special-incident window with the buff type and a callback as
                // its custom parameters. The callback sends the line message and then the buff
                // message; when it runs is up to that window.
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d", "win_crystal_puzzle_special_incident", ALPackage.EALUIWndLayer.LAYER_FRONT
                                                                    , new List<object>{EPuzzleBuffType.DOUBLE, (Action) (() => {
                                                                        _showLineSfx();			// 显示连线特效
                                                                        _showEventSfx(EPuzzleBuffType.DOUBLE);// 显示buff事件
                                                                    })}));
            }
            else if (_m_gainBuffType == EPuzzleBuffType.TREASURE_BOX)
            {
                // TREASURE_BOX takes the same path with its own buff type.
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d", "win_crystal_puzzle_special_incident", ALPackage.EALUIWndLayer.LAYER_FRONT
                                                                    , new List<object>{EPuzzleBuffType.TREASURE_BOX, (Action) (() => {
                                                                        _showLineSfx();			          // 显示连线特效
                                                                        _showEventSfx(EPuzzleBuffType.TREASURE_BOX);// 显示buff事件
                                                                    })}));
            }
            else
            {
                // Any other gained buff, NONE included, sends only the line message, and sends it
                // right away.
                _showLineSfx();// 显示连线特效
            }
            
            
        }
        
        // 完成了一个地图，显示连线特效
        private void _showLineSfx()
        {
            if (_m_puzzleResultList != null)
            {
                // Collects the cube ids of the results flagged as the first opening of a map.
                List<long> totalFirstCubeIdList = new List<long>();
                // 看看是否有第一次开启地图id
                foreach (var result in this._m_puzzleResultList)
                {
                    if (result.getIsFirstOpenMap())
                    {
                        totalFirstCubeIdList.Add(result.getCubeId());
                    }
                }
                if (totalFirstCubeIdList.Count > 0)
                {
                    // Sent only when at least one such id was found, with the whole list as the
                    // payload.
                    ALMsgSys.SendMsg(15019, totalFirstCubeIdList);
                }
            }
        }
        
        // 显示奖励buff
        private void _showEventSfx(EPuzzleBuffType _puzzleBuff)
        {
            // Sends the buff type as the payload of a separate message.
            ALMsgSys.SendMsg(15022, _puzzleBuff);
        }

        protected override void _onReset()
        { 
            // Only the reveal task stops; popped items stay in their list.
            this._discardTask();
        }
        
        protected override void _onDiscard()
        {
            this._discardTask();
            this._m_curShowIndex = 0;
            // Items go back to the pool before the pool is discarded and nulled. Unlike hide, no
            // line or buff message is sent.
            if (this._m_PuzzleRollRewardItemList != null)
            {
                for (int i = 0; i < this._m_PuzzleRollRewardItemList.Count; i++)
                {
                    this._m_cacheItem.pushBackCacheItem(this._m_PuzzleRollRewardItemList[i]);
                }
                this._m_PuzzleRollRewardItemList.Clear();
            }

            if (this._m_cacheItem != null)
            {
                this._m_cacheItem.discard();
            }
            this._m_cacheItem = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            // Each reference is looked up by name; a property of another type ends up null through
            // the as cast.
            this.itemParent         = this.wnd.GetSingleProperty("itemParent")      as RectTransform;
            this.prefabBuffLuckItem = this.wnd.GetSingleProperty("prefabBuffLuckItem") as GUIMonoSkin;
            this.gridLayoutGroup    = wnd.GetSingleProperty("gridLayoutGroup") as GridLayoutGroup;
            wndRect                 = wnd.GetSingleProperty("wndRect") as RectTransform;
            gridRect                = wnd.GetSingleProperty("gridRect") as RectTransform;
            scrollRect              = wnd.GetSingleProperty("scrollRect") as MGScrollRect;
            goBuffShow              = wnd.GetSingleProperty("goBuffShow") as GameObject;
            textBuff                = wnd.GetSingleProperty("textBuff") as TextEx;
            
            maxLine                  = wnd.GetSingleIntProperty("maxLine");
            columnCount              = wnd.GetSingleIntProperty("columnCount");
            cutTime                  = wnd.GetSingleFloatProperty("cutTime");
            lineHeight               = wnd.GetSingleFloatProperty("lineHeight");
            additionHeight           = wnd.GetSingleFloatProperty("additionHeight");
            buffHeight               = wnd.GetSingleFloatProperty("buffHeight");
            
            // The pool is built once, with 3 and 100 as its min and max counts, and given the
            // prefab; a later init call keeps the existing pool.
            if (null == _m_cacheItem)
            {
                this._m_cacheItem = new GUICrystalPuzzleBuffRoolRewardItemWndCache(3, 100);
                this._m_cacheItem.init(this.prefabBuffLuckItem);
            }
            // Unlike the pool, the popped-item list is replaced on every init call.
            _m_PuzzleRollRewardItemList = new List<GUIWndCrystalPuzzleRollRewardItem>();
            // The zero fallbacks mean _calcGridHeight never divides by a columnCount of 0.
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
