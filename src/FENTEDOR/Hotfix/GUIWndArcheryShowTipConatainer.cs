/*
 * Shows a queue of transient tips in a container, keeping at most maxShowItem visible and cycling
 * older ones out. addShowTip appends to a pending queue and, after a delay, starts the display.
 * From there, show and hide animation end events drive a state machine through NONE_SHOW,
 * BEGIN_SHOW, SHOWING and BEGIN_HIDE. Pending tips, visible tip data and visible item windows live
 * in three linked lists. The visible data list and window list stay in the same oldest-first
 * order. A delay task holds the last tips on screen before they hide one by one.
 */
using ALPackage;
using Common;
using JetBrains.Annotations;
using FENTEDOR.CustomUI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    //每个tip需要有的信息，比如icon，描述信息
    public class ShowTipInfo
    {
        public GSpriteIndex spriteIndex;
        public string       name;
        public long         count;

        /// <summary>
        /// When showPlayer is true, the container builds the tip from the player item template
        /// instead of the plain one.
        /// </summary>
        public bool                   showPlayer;
        public Common_PlayerBaseInfo  playerInfo;

        public ShowTipInfo(GSpriteIndex _spriteIndex, string _name, long _count, bool _showPlayer = false, Common_PlayerBaseInfo _playerInfo = null)
        {
            spriteIndex  = _spriteIndex;
            name         = _name;
            count        = _count;
            showPlayer   = _showPlayer;
            playerInfo   = _playerInfo;
        }
    }

    /// <summary>
    /// Example with maxShowItem 3 and five queued tips: tips 1, 2 and 3 appear one after another,
    /// and the third moves the state to SHOWING. Each later show end hides the oldest tip, and each
    /// hide end appends the next pending tip. Once the queue is empty, the hold task waits
    /// itemHideTime, then BEGIN_HIDE removes the remaining tips front first and ends in NONE_SHOW.
    /// </summary>
    public class GUIWndArcheryShowTipConatainer : NPGGUISubWndCustom
    {
        public GUIMonoSkin monoTipItem;
        public GUIMonoSkin monoTipWithPlayerItem;
        public RectTransform transContainer;

        /// <summary>
        /// These three values are read from window properties at init. The two delays are divided
        /// by 1000 before use, so 500 becomes 0.5.
        /// </summary>
        public int maxShowItem;
        public int showTipDelay;
        public int itemHideTime;

        private EShowState _m_eShowState;

        /// <summary>
        /// This list holds pending tips not yet on screen. Entries are appended by addShowTip and
        /// taken from the front.
        /// </summary>
        [NotNull] private LinkedList<ShowTipInfo> _m_lTotalShowTipInfoList = new LinkedList<ShowTipInfo>();
        /// <summary>
        /// This list holds data for the visible tips, oldest first. Its count is the visible count
        /// compared against maxShowItem, and its front is removed on each hide end.
        /// </summary>
        [NotNull] private LinkedList<ShowTipInfo> _m_lShowTipInfoList = new LinkedList<ShowTipInfo>();

        /// <summary>
        /// Item windows for the visible tips, in the same order as _m_lShowTipInfoList, so the
        /// front window belongs to the front tip.
        /// </summary>
        [NotNull] private LinkedList<GUIWndShowTipItem> _m_lShowTipWndList = new LinkedList<GUIWndShowTipItem>();

        /// <summary>
        /// The hold delay task. While it is non-null, the visible tips are waiting to start hiding,
        /// and addShowTip uses that to cut the wait short.
        /// </summary>
        private NPMonoTaskTimerDelayAction _m_aTask;

        public GUIWndArcheryShowTipConatainer(GUIMonoSkin _wnd) : base(_wnd)
        {
            initWnd();
        }

        /// <summary>
        /// The lists are recreated here because hide and discard set them to null.
        /// </summary>
        protected override void _onShowWnd()
        {
            _m_lTotalShowTipInfoList = new LinkedList<ShowTipInfo>();
            _m_lShowTipInfoList      = new LinkedList<ShowTipInfo>();
            _m_lShowTipWndList       = new LinkedList<GUIWndShowTipItem>();

            _m_eShowState = EShowState.NONE_SHOW;
        }

        /// <summary>
        /// Setting the lists to null makes addShowTip and both animation end handlers return early
        /// if they fire after hiding.
        /// </summary>
        protected override void _onHideWnd()
        {
            _discardTask();

            if (_m_lTotalShowTipInfoList != null)
            {
                _m_lTotalShowTipInfoList.Clear();
            }
            _m_lTotalShowTipInfoList = null;

            if (_m_lShowTipInfoList != null)
            {
                _m_lShowTipInfoList.Clear();
            }
            _m_lShowTipInfoList = null;

            _clearAll();

            _m_eShowState = EShowState.NONE_SHOW;
        }

        /// <summary>
        /// Unlike hide, reset keeps the two info lists. It rebuilds the window list because
        /// _clearAll leaves it null.
        /// </summary>
        protected override void _onReset()
        {
            _discardTask();

            if (_m_lTotalShowTipInfoList != null)
            {
                _m_lTotalShowTipInfoList.Clear();
            }

            if (_m_lShowTipInfoList != null)
            {
                _m_lShowTipInfoList.Clear();
            }

            _clearAll();
            _m_lShowTipWndList = new LinkedList<GUIWndShowTipItem>();

            _m_eShowState = EShowState.NONE_SHOW;
        }

        protected override void _onDiscard()
        {
            _discardTask();

            if (_m_lTotalShowTipInfoList != null)
            {
                _m_lTotalShowTipInfoList.Clear();
            }
            _m_lTotalShowTipInfoList = null;

            if (_m_lShowTipInfoList != null)
            {
                _m_lShowTipInfoList.Clear();
            }
            _m_lShowTipInfoList = null;

            _clearAll();

            _m_eShowState = EShowState.NONE_SHOW;
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            monoTipItem = this.wnd.GetSingleProperty("monoTipItem") as GUIMonoSkin;
            monoTipWithPlayerItem = this.wnd.GetSingleProperty("monoTipWithPlayerItem") as GUIMonoSkin;
            transContainer  = this.wnd.GetSingleProperty("transContainer")  as RectTransform;

            maxShowItem   = this.wnd.GetSingleIntProperty("maxShowItem");
            showTipDelay  = this.wnd.GetSingleIntProperty("showTipDelay");
            itemHideTime  = this.wnd.GetSingleIntProperty("itemHideTime");
        }

        // 因为有个等待时间，所以2个相同的提示不会同时显示
        public void addShowTip(ShowTipInfo _showTipInfo)
        {
            // The list is null after hide or discard, and the tip is then dropped.
            if (_m_lTotalShowTipInfoList == null)
            {
                return;
            }
            _m_lTotalShowTipInfoList.AddLast(_showTipInfo);

            // The check runs after showTipDelay, so a burst of calls queues several tips before
            // the first delayed check acts.
            MGTask.doInUpdate(delegate
            {
                // If the container is no longer shown, the tip stays queued and is not displayed
                // by this call.
                if (!isShow)
                {
                    return;
                }

                // Display starts only when nothing is visible. If the hold task is waiting, it is
                // cancelled so the new tip shows at once; otherwise the animation end handlers
                // pick the tip up later.
                if (_m_eShowState == EShowState.NONE_SHOW 
                    || (_m_lShowTipInfoList.Count <= 0))
                {
                    _showNextTip();
                    
                }
                else if (_m_aTask != null && _m_lTotalShowTipInfoList.Count > 0)
                {
                    // 停留任务 被 新显示任务 打断
                    _discardTask();
                    // 一定要显示
                    _showNextTip();
                }
        
            }, showTipDelay / 1000.0f);
        }

        /// <summary>
        /// Precondition: in NONE_SHOW and BEGIN_SHOW the pending queue must be non-empty, because
        /// First.Value is read without a check. In SHOWING, no tip is taken; the oldest visible tip
        /// starts hiding, and its hide end appends the next one.
        /// </summary>
        private void _showNextTip()
        {
            ShowTipInfo tShowTipInfo = null;
            GUIWndShowTipItem tItem = null;

            switch (_m_eShowState)
            {
                case EShowState.NONE_SHOW:
                    tShowTipInfo = _m_lTotalShowTipInfoList.First.Value;
                    _m_lTotalShowTipInfoList.RemoveFirst();
                    if (tShowTipInfo != null)
                    {
                        _m_lShowTipInfoList.AddLast(tShowTipInfo);

                        if (!tShowTipInfo.showPlayer)
                        {
                            tItem = _createItem(monoTipItem, transContainer);
                        }
                        else 
                        {
                            tItem = _createWithPlayerItem(monoTipWithPlayerItem, transContainer);
                        }

                        if (tItem != null)
                        {
                            tItem.onShowAnimationEnd += _onShowAnimationPlayEnd;
                            tItem.onHideAnimationEnd += _onHideAnimationPlayEnd;

                            tItem.showWnd();


                            // The index passed is the new tip's zero-based slot among the visible
                            // tips; for example, the third visible tip gets 2.
                            tItem.setData(_m_lShowTipInfoList.Count - 1, tShowTipInfo);

                            // 显示动画
                            tItem.playShowAnimation();
                            _m_lShowTipWndList.AddLast(tItem);

                            // After the first tip, the state becomes BEGIN_SHOW even when
                            // maxShowItem is 1; the next show end moves it to SHOWING.
                            _m_eShowState = EShowState.BEGIN_SHOW;
                        }    
                    }
                    break;
                case EShowState.BEGIN_SHOW:
                    tShowTipInfo = _m_lTotalShowTipInfoList.First.Value;
                    _m_lTotalShowTipInfoList.RemoveFirst();
                    if (tShowTipInfo != null)
                    {
                        _m_lShowTipInfoList.AddLast(tShowTipInfo);

                        if (!tShowTipInfo.showPlayer)
                        {
                            tItem = _createItem(monoTipItem, transContainer);
                        }
                        else
                        {
                            tItem = _createWithPlayerItem(monoTipWithPlayerItem, transContainer);
                        }

                        if (tItem != null)
                        {
                            tItem.onShowAnimationEnd += _onShowAnimationPlayEnd;
                            tItem.onHideAnimationEnd += _onHideAnimationPlayEnd;

                            tItem.showWnd();

                            tItem.setData(_m_lShowTipInfoList.Count - 1, tShowTipInfo);

                            // 显示动画
                            tItem.playShowAnimation();
                            _m_lShowTipWndList.AddLast(tItem);

                            // Reaching the limit switches to SHOWING, so the next call to this
                            // method hides the oldest tip instead of adding one.
                            if (_m_lShowTipInfoList.Count >= maxShowItem)
                            {
                                _m_eShowState = EShowState.SHOWING;
                            }
                        }
                    }
                    break;
                case EShowState.SHOWING:
                    tItem = _m_lShowTipWndList.First.Value;
                    if (tItem != null) 
                    {
                        tItem.playHideAnimation();
                    }
                    break;
            }
        }

        /// <summary>
        /// With no visible windows, this method resets the state to NONE_SHOW. Otherwise, in
        /// SHOWING or BEGIN_HIDE, it starts the hide animation of the front window, and other
        /// states do nothing.
        /// </summary>
        private void _hideFirstTip()
        {
            GUIWndShowTipItem tItem = null;
            if (_m_lShowTipWndList.Count <= 0)
            {
                _m_eShowState = EShowState.NONE_SHOW;
                return;
            }

            switch (_m_eShowState)
            {
                case EShowState.SHOWING:
                    tItem = _m_lShowTipWndList.First.Value;
                    if (tItem != null)
                    {
                        tItem.playHideAnimation();
                    }

                    break;
                case EShowState.BEGIN_HIDE:
                    tItem = _m_lShowTipWndList.First.Value;
                    if (tItem != null)
                    {
                        tItem.playHideAnimation();
                    }

                    break;
            }
        }

        /// <summary>
        /// When the pending queue is empty, the hold task starts. Otherwise the next step runs:
        /// another tip is added while below the limit, or the oldest tip hides once the limit is
        /// reached.
        /// </summary>
        private void _onShowAnimationPlayEnd()
        {
            if (_m_lTotalShowTipInfoList == null
                || _m_lShowTipInfoList == null
                || _m_lTotalShowTipInfoList == null)
            {
                return;
            }

            switch (_m_eShowState)
            {
                case EShowState.NONE_SHOW:
                case EShowState.BEGIN_SHOW:
                    if (_m_lTotalShowTipInfoList.Count <= 0)
                    {
                        _initTask();
                    }
                    else
                    {
                        if (_m_lShowTipInfoList.Count >= maxShowItem)
                        {
                            _m_eShowState = EShowState.SHOWING;
                        }
                        _showNextTip();
                    }

                    break;
                case EShowState.SHOWING:
                    if (_m_lTotalShowTipInfoList.Count <= 0)
                    {
                        _initTask();
                    }
                    else
                    {
                        _showNextTip();
                    }
                    break;
            }
        }

        /// <summary>
        /// The front tip is removed and its window released. In SHOWING, the next pending tip takes
        /// its place at the back. In BEGIN_HIDE, hiding continues until no windows remain, unless
        /// new tips arrived, in which case showing resumes.
        /// </summary>
        private void _onHideAnimationPlayEnd()
        {
            if (_m_lTotalShowTipInfoList == null
                || _m_lShowTipInfoList == null
                || _m_lTotalShowTipInfoList == null)
            {
                return;
            }

            ShowTipInfo tTipInfo = null;
            GUIWndShowTipItem tItem = null;
            // 隐藏完成，从列表中删除
            _m_lShowTipInfoList.RemoveFirst();
            tItem = _m_lShowTipWndList.First.Value;
            _discardItem(tItem);

            switch (_m_eShowState)
            {
                case EShowState.SHOWING:
                    if (_m_lTotalShowTipInfoList.Count <= 0)
                    {
                        _m_eShowState = EShowState.BEGIN_HIDE;
                        _hideFirstTip();
                    }
                    else
                    {
                        tTipInfo = _m_lTotalShowTipInfoList.First.Value;
                        _m_lTotalShowTipInfoList.RemoveFirst();
                        if (tTipInfo != null)
                        {
                            _m_lShowTipInfoList.AddLast(tTipInfo);

                            if (!tTipInfo.showPlayer)
                            {
                                tItem = _createItem(monoTipItem, transContainer);
                            }
                            else
                            {
                                tItem = _createWithPlayerItem(monoTipWithPlayerItem, transContainer);
                            }

                            if (tItem != null)
                            {
                                tItem.onShowAnimationEnd += _onShowAnimationPlayEnd;
                                tItem.onHideAnimationEnd += _onHideAnimationPlayEnd;
                                tItem.showWnd();
                                // This replacement window is created and appended at the back, in
                                // the slot the removed tip left free.
                                tItem.setData(_m_lShowTipInfoList.Count - 1, tTipInfo);
                                _m_lShowTipWndList.AddLast(tItem);
                            }
                        }
                        // 不显示，直接进入下一个逻辑流程
                        if (_m_lTotalShowTipInfoList.Count > 0)
                        {
                            _showNextTip();
                        }
                        else
                        {
                            _initTask();
                        }
                    }
                    break;
                case EShowState.BEGIN_HIDE:
                    if (_m_lTotalShowTipInfoList.Count <= 0)
                    {
                        if (_m_lShowTipWndList.Count > 0)
                        {
                            _hideFirstTip();
                        }
                        else
                        {
                            _m_eShowState = EShowState.NONE_SHOW;
                        }
                    }
                    else
                    {
                        // Tips that arrive during BEGIN_HIDE restart showing. The state is
                        // BEGIN_SHOW if there is room below maxShowItem and SHOWING if not.
                        if (_m_lShowTipInfoList.Count < maxShowItem)
                        {
                            _m_eShowState = EShowState.BEGIN_SHOW;
                        }
                        else
                        {
                            _m_eShowState = EShowState.SHOWING;
                        }
                        _showNextTip();
                    }
                    break;
            }
        }

        /// <summary>
        /// The window is removed from the list before teardown. It is detached from the container,
        /// discarded, and its skin object is released.
        /// </summary>
        private void _discardItem(GUIWndShowTipItem _ItemWnd)
        {
            _m_lShowTipWndList.Remove(_ItemWnd);

            _ItemWnd.wnd.transform.SetParent(null);
            GUIMonoSkin tTemp = _ItemWnd.wnd;
            _ItemWnd.discard();

            ALCommon.releaseGameObj(tTemp);

            _ItemWnd = null;
        }

        /// <summary>
        /// This also sets the window list to null, so callers that keep using the container must
        /// recreate it, as _onReset does.
        /// </summary>
        private void _clearAll()
        {
            if (_m_lShowTipWndList != null)
            {
                foreach (var item in _m_lShowTipWndList)
                {
                    if (item != null)
                    {
                        item.wnd.transform.SetParent(null);
                        item.discard();

                        HofixCommon.releaseGameObj(item.goItem);
                    }
                }
                _m_lShowTipWndList.Clear();
            }
            _m_lShowTipWndList = null;
        }

        /// <summary>
        /// A null template returns null, and the callers then skip the tip while its data stays in
        /// the visible list.
        /// </summary>
        private GUIWndShowTipItem _createItem(GUIMonoSkin _template, Transform _parent)
        {
            if (_template == null)
            {
                return null;
            }

            var tItemWnd = new GUIWndShowTipItem(GameObject.Instantiate(_template));
            tItemWnd.rectTransform.SetParent(_parent);
            tItemWnd.rectTransform.localPosition = Vector3.zero;
            tItemWnd.rectTransform.localScale = Vector3.one;

            return tItemWnd;
        }

        private GUIWndShowTipWithPlayerItem _createWithPlayerItem(GUIMonoSkin _template, Transform _parent)
        {
            if (_template == null)
            {
                return null;
            }

            var tItemWnd = new GUIWndShowTipWithPlayerItem(GameObject.Instantiate(_template));
            tItemWnd.rectTransform.SetParent(_parent);
            tItemWnd.rectTransform.localPosition = Vector3.zero;
            tItemWnd.rectTransform.localScale = Vector3.one;

            return tItemWnd;
        }

        /// <summary>
        /// Any earlier hold task is cancelled first, so only one is pending. When it fires, it
        /// starts hiding if nothing new arrived, or shows the next tip if more are pending.
        /// </summary>
        private void _initTask()
        {
            _discardTask();

            _m_aTask = NPMonoTaskTimerDelayAction.makeFrameTask(delegate
            {
                _discardTask();
                if (_m_lTotalShowTipInfoList.Count <= 0)
                {
                    _m_eShowState = EShowState.BEGIN_HIDE;
                    _hideFirstTip();
                }
                else
                {
                    _showNextTip();
                }
            }, itemHideTime / 1000.0f);
        }
        /// <summary>
        /// The field is cleared even when no task existed, so a null _m_aTask always means no hold
        /// is pending.
        /// </summary>
        private void _discardTask()
        {
            if (_m_aTask != null)
            {
                _m_aTask.discard();
            }
            _m_aTask = null;
        }

    }
}
