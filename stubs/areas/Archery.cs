// Stand-ins for the client and engine types that the archery, store-room, shop-bag and show-tip
// hotfix files use and no other stand-in holds. Each says what it stands in for. Popups, queue
// nodes of the client's own windows and team notices are kept where the host side reads them;
// visual helpers do nothing but call the callbacks that the flow waits for.
using System;
using System.Collections.Generic;
using ALPackage;
using FENTEDOR;
using UnityEngine;

namespace UnityEngine
{
    /// <summary>Stands in for the engine's UnityEngine.Canvas: only the camera it is drawn with.</summary>
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}

/// <summary>Stands in for the client's MGMainCameraMono (the mono main): the UI camera and the full-screen canvas.</summary>
public class MGMainCameraMono : ALMonoMain
{
    public Camera uiCamera;
    public Canvas fullCanvas;

    public MGMainCameraMono()
    {
        uiCamera = new GameObject("ui_camera").AddComponent<Camera>();
        uiCamera.orthographic = true;
        fullCanvas = new GameObject("full_canvas", typeof(RectTransform)).AddComponent<Canvas>();
        fullCanvas.worldCamera = uiCamera;
    }
}

/// <summary>Stands in for the client's vector helpers (SetZ): the vector with another z.</summary>
public static class Vector3Extensions
{
    public static Vector3 SetZ(this Vector3 _vec, float _z) { return new Vector3(_vec.x, _vec.y, _z); }
}

namespace DG.Tweening
{
    /// <summary>Stands in for DOTween's UI module: the slider takes its end value when the host clock passes the duration.</summary>
    public static class DOTweenModuleUI
    {
        public static Tweener DOValue(UnityEngine.UI.Slider _slider, float _endValue, float _duration, bool _snapping = false)
        {
            return new Tweener(_duration, () => { if (null != _slider) _slider.value = _endValue; });
        }
    }
}

namespace CommonEnum
{
    /// <summary>Stands in for the client's CommonEnum.ETeamRemindMsgType: the kinds of team notice.</summary>
    public enum ETeamRemindMsgType
    {
        ET_AUTO_RESPONSE = 1,
        ET_QUICK_LANGUAGE_CHAT = 2,
        ET_ENEMY_HELPSOS = 3,
        ET_CHARM_HELPSOS = 4,
        ET_GELATIN_HELPSOS = 5,
        TEAM_REMIND_MSG_TYPE_SPECIAL_BATTLE_FINISHED = 6,
        TEAM_REMIND_MSG_TYPE_BOSS_INVADED = 7,
    }
}

namespace GS2GC.p210_StoreOp
{
    /// <summary>Stands in for the client's protocol Store_overdue_info: a kind of box and how many expired.</summary>
    public class Store_overdue_info
    {
        private long itemId;
        private long itemCount;

        public Store_overdue_info() { }
        public Store_overdue_info(long _itemId, long _itemCount) { itemId = _itemId; itemCount = _itemCount; }

        public long getItemId() { return itemId; }
        public long getItemCount() { return itemCount; }
    }

    /// <summary>Stands in for the client's protocol GS2GC_210_005_RetOverdueList: the boxes that expired.</summary>
    public class GS2GC_210_005_RetOverdueList
    {
        private List<Store_overdue_info> overdueInfoList = new List<Store_overdue_info>();

        public List<Store_overdue_info> getOverdueInfoList() { return overdueInfoList; }
    }
}

namespace FENTEDOR
{
    /// <summary>Stands in for the client's lazy counter ids (ELazyLoadAction); the value is the stand-in's own.</summary>
    public enum ELazyLoadAction
    {
        LAZY_ACTION_ARCHERY_ENTER_EFFECT = 7,
    }

    /// <summary>Stands in for the client's TeamInfo: the player's team in a team group.</summary>
    public class TeamInfo
    {
        public long teamId;
    }

    /// <summary>Stands in for the client's CommonTeamRemindMsg: the body of a team notice.</summary>
    public class CommonTeamRemindMsg
    {
        public CommonEnum.ETeamRemindMsgType remindMsgType;
    }

    /// <summary>Stands in for the client's TeamRemindMsg: a team notice of one team group.</summary>
    public class TeamRemindMsg
    {
        public long groupId;
        public CommonTeamRemindMsg commonTeamRemindMsg;
    }

    /// <summary>
    /// Stands in for the client's TeamRemindMsgMgrNew: the team notices waiting to be shown. Showing
    /// is visual: a shown notice is kept in shown and its done callback runs at once.
    /// </summary>
    public class TeamRemindMsgMgrNew
    {
        public static readonly TeamRemindMsgMgrNew instance = new TeamRemindMsgMgrNew();

        public readonly List<TeamRemindMsg> waiting = new List<TeamRemindMsg>();
        public readonly List<TeamRemindMsg> shown = new List<TeamRemindMsg>();

        public void showMes(TeamRemindMsg _msg, object _parent, Action<TeamRemindMsg> _onDone)
        {
            shown.Add(_msg);
            _onDone?.Invoke(_msg);
        }

        public void addMsg(TeamRemindMsg _msg, object _parent, Action<TeamRemindMsg> _onDone) { waiting.Add(_msg); }

        public bool hasUnShowMsg(long _groupId) { return waiting.Exists(_m => _m.groupId == _groupId); }

        /// <summary>Shows the notices of the group that were waiting.</summary>
        public void tryPopAndShowNotice(long _groupId)
        {
            List<TeamRemindMsg> msgs = waiting.FindAll(_m => _m.groupId == _groupId);
            waiting.RemoveAll(msgs.Contains);
            shown.AddRange(msgs);
        }
    }

    /// <summary>
    /// Stands in for the client's message box (MesMgr): each message is kept, open, in shown; the
    /// host side presses a button with click(index), which closes it and runs that button's action.
    /// </summary>
    public class MesMgr
    {
        public class MesInfo
        {
            public string text;
            public List<string> btnTexts = new List<string>();
            public List<Action> btnActions = new List<Action>();
        }

        public static readonly MesMgr instance = new MesMgr();

        public readonly List<MesInfo> shown = new List<MesInfo>();

        public void showOneBtnMes(string _text, string _btnText, Action _onClick = null)
        {
            shown.Add(new MesInfo { text = _text, btnTexts = { _btnText }, btnActions = { _onClick } });
        }

        public void showTwoBtnMes(string _text, string _leftBtnText, Action _onLeft, string _rightBtnText, Action _onRight)
        {
            shown.Add(new MesInfo { text = _text, btnTexts = { _leftBtnText, _rightBtnText }, btnActions = { _onLeft, _onRight } });
        }

        /// <summary>Host side: presses a button of the last open message.</summary>
        public void click(int _btnIndex)
        {
            if (shown.Count == 0)
                return;
            MesInfo mes = shown[shown.Count - 1];
            shown.RemoveAt(shown.Count - 1);
            if (_btnIndex < mes.btnActions.Count)
                mes.btnActions[_btnIndex]?.Invoke();
        }
    }

    /// <summary>A queue node of one of the client's own windows, which are not here: the queue logs that it has no such window.</summary>
    public abstract class GClientQueueNode : NPGGUICustomWndQueueNode
    {
        public readonly long id;

        protected GClientQueueNode(long _id) : base("client", null) { objName = GetType().Name; id = _id; }
    }

    /// <summary>Stands in for the client's GQueueMainNodeDefault: back to the main scene.</summary>
    public class GQueueMainNodeDefault : GClientQueueNode
    {
        public static readonly GQueueMainNodeDefault instance = new GQueueMainNodeDefault();

        private GQueueMainNodeDefault() : base(0) { }

        public override bool backToMain { get { return true; } }
    }

    /// <summary>Stands in for the client's GQueueAddNodeCreateTeam: create a team in a team group.</summary>
    public class GQueueAddNodeCreateTeam : GClientQueueNode
    {
        public GQueueAddNodeCreateTeam(long _teamGroupId) : base(_teamGroupId) { }
    }

    /// <summary>Stands in for the client's GQueueAddNodeTeamList: the teams of a team group.</summary>
    public class GQueueAddNodeTeamList : GClientQueueNode
    {
        public GQueueAddNodeTeamList(long _teamGroupId) : base(_teamGroupId) { }
    }

    /// <summary>Stands in for the client's GQueueAddNodeMyTeamInfo: the player's team in a team group.</summary>
    public class GQueueAddNodeMyTeamInfo : GClientQueueNode
    {
        public GQueueAddNodeMyTeamInfo(long _teamGroupId) : base(_teamGroupId) { }
    }

    /// <summary>Stands in for the client's GQueueMainNodeTeamChat: the team chat of a team group.</summary>
    public class GQueueMainNodeTeamChat : GClientQueueNode
    {
        public GQueueMainNodeTeamChat(TeamGroupInfo _teamGroupInfo) : base(null == _teamGroupInfo ? 0 : _teamGroupInfo.teamGroupId) { }
    }

    /// <summary>
    /// Stands in for the client's MonoTaskLerpLongBySpeed: each frame of the host clock moves the
    /// value from _from toward _to by _speed a second (at least 1) and hands it over; at _to it calls
    /// _onDone. It stops without _onDone when _isStop says so or when the serial getter no longer
    /// returns the serial it started with.
    /// </summary>
    public static class MonoTaskLerpLongBySpeed
    {
        public static void startLerpTask(Func<bool> _isStop, long _serialize, long _from, long _to, float _speed, Action<long> _onValue, Func<long> _getSerialize, Action _onDone)
        {
            long cur = _from;
            Action step = null;
            step = () =>
            {
                if ((null != _isStop && _isStop()) || (null != _getSerialize && _getSerialize() != _serialize))
                    return;
                long delta = Math.Max(1L, (long)(Math.Abs(_speed) * Time.deltaTime));
                cur = _to >= cur ? Math.Min(_to, cur + delta) : Math.Max(_to, cur - delta);
                _onValue?.Invoke(cur);
                if (cur == _to)
                    _onDone?.Invoke();
                else
                    ALMonoTaskMgr.instance.schedule(0, step);
            };
            ALMonoTaskMgr.instance.schedule(0, step);
        }
    }

    /// <summary>Stands in for the client's ClickInputDealer: a scene where a touch only clicks; nothing here reacts to it.</summary>
    public class ClickInputDealer : _IDefaultInputDealer
    {
        public readonly TDSceneRefObj sceneRef;

        public ClickInputDealer(TDSceneRefObj _sceneRef) { sceneRef = _sceneRef; }

        public void onPress(GameObject _go, TouchInfo _touchInfo) { }
        public void onUnPress(GameObject _go, TouchInfo _touchInfo) { }
        public void OnDragStart(GameObject _go, TouchInfo _touchInfo, float _pressToDragTime) { }
        public void OnDrag(GameObject _go, Vector2 _delta, TouchInfo _touchInfo) { }
        public void OnDragEnd(GameObject _go, TouchInfo _touchInfo) { }
        public void OnClick(GameObject _go, TouchInfo _touchInfo) { }
        public void OnHold(GameObject _go, TouchInfo _touchInfo, float _holdingTime) { }
        public void OnEnter() { }
        public void OnExit() { }
    }

    /// <summary>Stands in for the client's table row SfxRefObj: an effect and how long it plays.</summary>
    public class SfxRefObj : _IALBasicRefObj
    {
        public long id;
        public long duration_ms;

        public long _refId { get { return id; } }
    }

    /// <summary>Stands in for the client's table row CommonBoxRefObj: a box, its icon and what it holds.</summary>
    public class CommonBoxRefObj : _IALBasicRefObj
    {
        public long id;
        public GSpriteIndex close_icon;
        public CommonCostItem item;

        public long _refId { get { return id; } }
    }

    /// <summary>Stands in for the client's table row StoreRoomBoxRefObj: a timed box, the key it needs, its reward and life.</summary>
    public class StoreRoomBoxRefObj : _IALBasicRefObj
    {
        public long id;
        public CommonCostItem need_item;
        public long reward_id;
        public GSpriteIndex spt_icon_ex;
        /// <summary>The box's life in seconds.</summary>
        public long continue_time;
        public string show_desc;
        public object[] show_desc_args;

        public long _refId { get { return id; } }
    }

    /// <summary>Stands in for the client's table part RewardItemRefObj: one group of a reward and the drops it always gives.</summary>
    public class RewardItemRefObj
    {
        public List<CommonCostItem> certainly_drop_item_count_list = new List<CommonCostItem>();
    }

    /// <summary>Stands in for the client's StoreRoomBox: one timed box the player holds.</summary>
    public class StoreRoomBox
    {
        public long storeId;
        public long boxItemId;
        /// <summary>The host clock's second (Time.realtimeSinceStartup) at which the box expires.</summary>
        public long leftLifeTime;

        public static int sortByLeftTime(StoreRoomBox _a, StoreRoomBox _b) { return _a.leftLifeTime.CompareTo(_b.leftLifeTime); }
    }
}
