// Stand-ins for the client and engine types that the festival, fruit, food, task, gift, chat and
// common hotfix files use and no other stand-in holds. Each says what it stands in for.
using System;
using System.Collections.Generic;
using FENTEDOR.CustomUI;
using UnityEngine;

namespace UnityEngine
{
    /// <summary>Stands in for the engine's UnityEngine.PlayMode (how Animation.Play stops the others).</summary>
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    /// <summary>Stands in for the engine's UnityEngine.AnimationClip (art: plays nothing).</summary>
    public class AnimationClip : Object
    {
        public float length;
    }

    /// <summary>Stands in for the engine's UnityEngine.RectOffset (layout padding).</summary>
    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;
    }
}

namespace UnityEngine.UI
{
    /// <summary>Stands in for the engine's layout rebuild (layout is visual only).</summary>
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform _rect) { }
    }
}

/// <summary>Stands in for the client's Animation extensions (UnityExtensions): visual only, nothing plays.</summary>
public static class UnityExtensions
{
    public static void ForcePlay(this Animation _anim, string _name, float _normalizedTime = 0) { }
    public static void Sample(this Animation _anim, string _name, float _normalizedTime = 0) { }
    public static void StopSameLayerForcePlay(this Animation _anim, string _name) { }
}

/// <summary>Stands in for the client's number formatting (ToLargeString: big numbers shortened; here the plain number).</summary>
public static class LargeNumberExtension
{
    public static string ToLargeString(this long _num) { return _num.ToString(); }
    public static string ToLargeString(this int _num) { return _num.ToString(); }
}

/// <summary>Stands in for the client's log proxy.</summary>
public static class LogProxy
{
    public static void LogError(object _message) { UnityEngine.Debug.LogError(_message); }
}

/// <summary>Stands in for the client's item pop-ups as the hotfix names them from the global namespace (global::UniformItemSqliteAssistant): the "not enough" pop-up is visual only.</summary>
public class UniformItemSqliteAssistant
{
    public void popItemNotEnough(CommonEnum.EItemType _itemType, long _itemId) { }
}

/// <summary>Stands in for the client's additional main-UI scenes (_AT_AdditionMainUIScene&lt;T&gt;).</summary>
public class _AT_AdditionMainUIScene<T> where T : new()
{
    public static T instance { get { return WCGSingleton<T>.instance; } }
}

/// <summary>Stands in for the client's item-received scene: it is visual, so a quit callback runs at once.</summary>
public class GUIAddSceneGetItem
{
    public void regQuitDelegate(Action _onQuit) { _onQuit?.Invoke(); }
}

/// <summary>Stands in for the client's item ids (CommonDefine.ECommonItemId).</summary>
public static class CommonDefine
{
    public enum ECommonItemId { TotalScore = 14 }
}

namespace ALPackage
{
    /// <summary>Stands in for the client's ALCommonActionMonoTask: an action run once after a delay on the host clock.</summary>
    public static class ALCommonActionMonoTask
    {
        public static void addMonoTask(Action _action, float _delay) { ALMonoTaskMgr.instance.schedule(_delay, _action); }
    }

    /// <summary>Stands in for the client's link to the hotfix loader: it keeps the version the hotfix reports.</summary>
    public class ALHotfixMgr_ILRuntime_Global
    {
        public static readonly ALHotfixMgr_ILRuntime_Global instance = new ALHotfixMgr_ILRuntime_Global();

        public long main;
        public long sub;
        public long patch;
        public long build;

        public void setVersion(long _main, long _sub, long _patch, long _build)
        {
            main = _main;
            sub = _sub;
            patch = _patch;
            build = _build;
        }
    }

    /// <summary>Stands in for the client's ALCommonEnableTaskController: a task run every interval of the host clock until disabled.</summary>
    public class ALCommonEnableTaskController
    {
        private readonly Action _m_dAction;
        private readonly float _m_fInterval;
        private bool _m_bDisable;

        public ALCommonEnableTaskController(Action _action, float _interval)
        {
            _m_dAction = _action;
            _m_fInterval = _interval;
            ALMonoTaskMgr.instance.schedule(_interval, _run);
        }

        private void _run()
        {
            if (_m_bDisable)
                return;
            ALMonoTaskMgr.instance.schedule(_m_fInterval, _run);
            _m_dAction?.Invoke();
        }

        public void setDisable() { _m_bDisable = true; }
    }

    /// <summary>
    /// Stands in for the client's ALPackage._HotfixBaseCacheController: items made from one
    /// template, handed out by popItem and taken back by pushBackCacheItem; at most max are kept idle.
    /// </summary>
    public abstract class _HotfixBaseCacheController<T, TEMP>
    {
        private readonly int _m_iMinCount;
        private readonly int _m_iMaxCount;
        private TEMP _m_tTemplate;
        private List<T> _m_lCacheItemList = new List<T>();

        protected _HotfixBaseCacheController(int _minCount, int _maxCount) : this(_minCount, _maxCount, 1) { }

        protected _HotfixBaseCacheController(int _minCount, int _maxCount, int _addUnit)
        {
            _m_iMinCount = _minCount;
            _m_iMaxCount = _maxCount;
        }

        protected abstract string _warningTxt { get; }
        protected abstract T _createItem(TEMP _template);
        protected abstract void _resetItem(T _item);
        protected abstract void _discardItem(T _item);
        protected virtual void _onInit(TEMP _template) { }
        protected virtual void _discard() { }

        public void init(TEMP _template)
        {
            _m_tTemplate = _template;
            _onInit(_template);
            while (_m_lCacheItemList.Count < _m_iMinCount)
            {
                T item = _createItem(_m_tTemplate);
                if (null == item)
                    break;
                _resetItem(item);
                _m_lCacheItemList.Add(item);
            }
        }

        public T popItem()
        {
            if (_m_lCacheItemList.Count > 0)
            {
                T item = _m_lCacheItemList[_m_lCacheItemList.Count - 1];
                _m_lCacheItemList.RemoveAt(_m_lCacheItemList.Count - 1);
                return item;
            }
            return _createItem(_m_tTemplate);
        }

        public void pushBackCacheItem(T _item)
        {
            if (null == _item || _m_lCacheItemList.Contains(_item))
                return;
            if (_m_lCacheItemList.Count < _m_iMaxCount)
            {
                _resetItem(_item);
                _m_lCacheItemList.Add(_item);
            }
            else
            {
                _discardItem(_item);
            }
        }

        public void discard()
        {
            List<T> list = _m_lCacheItemList;
            _m_lCacheItemList = new List<T>();
            foreach (T item in list)
                _discardItem(item);
            _m_tTemplate = default(TEMP);
            _discard();
        }
    }
}

namespace FENTEDOR.CustomUI
{
    /// <summary>Stands in for the client's GUIMonoRawImage (a raw image on a skin).</summary>
    public class GUIMonoRawImage : UnityEngine.UI.RawImage
    {
    }
}

/// <summary>Stands in for the client's consort table row.</summary>
public class ConsortRefObj : ALPackage._IALBasicRefObj
{
    public long id;
    public GSpriteIndex icon;
    public GActorIndex td_show;
    public string transName;
    public long global_id;
    public CommonAssetPathInfo bg_prefab;
    /// <summary>Host side: what the consort plays on each event.</summary>
    public readonly Dictionary<CommonEnum.EConsortPlayerEffectType, FENTEDOR.ConsortEffectInfoObj> effectInfos = new Dictionary<CommonEnum.EConsortPlayerEffectType, FENTEDOR.ConsortEffectInfoObj>();

    public long _refId { get { return id; } }

    public FENTEDOR.ConsortEffectInfoObj getConsortEffectInfoObj(CommonEnum.EConsortPlayerEffectType _type)
    {
        FENTEDOR.ConsortEffectInfoObj info;
        effectInfos.TryGetValue(_type, out info);
        return info;
    }
}

namespace CommonEnum
{
    /// <summary>Stands in for the client's chat message types (only the one the hotfix handles).</summary>
    public enum EMsgType { MSG_CHAT_TEST = 1 }

    /// <summary>Stands in for the client's fruit currencies (item ids of the FruitMoney kind).</summary>
    public enum EFruitCurrency { Score_14 = 14 }
}

namespace FENTEDOR
{
    /// <summary>Stands in for the client's chat channels.</summary>
    public enum EChatChannelType { WORLD = 0, ALLIANCE, PRIVATE, TEAM }

    /// <summary>Stands in for the client's sender info of a chat message.</summary>
    public class ChatMsgPlayerInfo
    {
        public long cid;
        public string name;
    }

    /// <summary>Stands in for the client's base of a chat message's content.</summary>
    public abstract class BaseChatContent
    {
        protected ChatMsgPlayerInfo _m_iPlayerInfo;
        protected EChatChannelType _m_eMsgChannel;

        public ChatMsgPlayerInfo playerInfo { get { return _m_iPlayerInfo; } }

        public abstract string getMiniViewContent();
    }

    /// <summary>Stands in for the client's player variable that a condition is checked against.</summary>
    public class PlayerVariableVarInfo
    {
        public string name;
        public long value;
    }

    /// <summary>Stands in for the client's hero table row.</summary>
    public class HeroRefObj : ALPackage._IALBasicRefObj
    {
        public long id;
        public GSpriteIndex head_icon;
        public GActorIndex td_show;
        public CommonAssetPathInfo hero_info_bg_prefab;

        public long _refId { get { return id; } }
    }

    /// <summary>Stands in for the client's alliance flag table row.</summary>
    public class AllianceFlagRefObj : ALPackage._IALBasicRefObj
    {
        public long id;
        public GSpriteIndex icon;

        public long _refId { get { return id; } }
    }

    /// <summary>Stands in for the client's refilling-counter table row.</summary>
    public class PlayerLazyCDRefObj : ALPackage._IALBasicRefObj
    {
        public long id;
        public string transName;
        public GSpriteIndex spt_icon;

        public long _refId { get { return id; } }
    }

    /// <summary>Stands in for the client's reward table row: the items a reward gives, as shown in a preview.</summary>
    public class RewardRefObj : ALPackage._IALBasicRefObj
    {
        public long id;
        public List<CommonCostItem> items = new List<CommonCostItem>();
        public List<RewardItemRefObj> itemList = new List<RewardItemRefObj>();

        public long _refId { get { return id; } }

        public List<ItemShowData> getPreviewItemList()
        {
            return items.ConvertAll(_i => new ItemShowData(_i.item.itemType, _i.item.itemId, _i.count));
        }
    }

    /// <summary>Stands in for the client's cost-item helpers (CommonCostItemExternsion): icon and name.</summary>
    public static partial class CommonCostItemExternsion
    {
        public static GSpriteIndex getItemIcon(this CommonCostItem _cost) { return null == _cost ? null : NPGCommon.getItemIcon(_cost.item); }
        public static string getItemName(this CommonCostItem _cost) { return null == _cost ? "" : NPGCommon.getItemName(_cost.item); }
        public static long getQuality(this CommonCostItem _cost) { return null == _cost || null == _cost.item ? 0 : NPGCommon.getItemQuality(_cost.item.itemType, _cost.item.itemId); }
    }

    /// <summary>Stands in for the client's queue node of a hotfix window over the main scene: enters custom scene _sceneId first.</summary>
    public class NPGGUIMainSceneMainCustomWndQueueNode : NPGGUICustomWndQueueNode
    {
        public NPGGUIMainSceneMainCustomWndQueueNode(string _assetPath, string _objName, ALPackage.EALUIWndLayer _layer, object _param, long _sceneId, bool _needShowCloudBridge = true, bool _isQuit = false)
            : base(_assetPath, _objName, _layer, _param, _sceneId) { }
    }

    /// <summary>Stands in for the client's main-scene queue node that takes a param object.</summary>
    public class NPGGUIMainSceneMainCustomWndQueueNodeEx : NPGGUICustomWndQueueNode
    {
        public NPGGUIMainSceneMainCustomWndQueueNodeEx(string _assetPath, string _objName, ALPackage.EALUIWndLayer _layer, object _param)
            : base(_assetPath, _objName, _layer, _param) { }
    }

    /// <summary>Stands in for the client's cash store node (the store is the client's: no window of it here).</summary>
    public class GQueueMainNodeCashStore : NPGGUICustomWndQueueNode
    {
        public GQueueMainNodeCashStore(long _groupId, Action _onClose = null)
            : base("client", "win_cash_store", ALPackage.EALUIWndLayer.NORMAL, _groupId, 0, _onClose) { }
    }

    /// <summary>Stands in for the client's item tooltip node (visual: no window of it here).</summary>
    public class GUIQueueAddNodeItemToolTip : NPGGUICustomWndQueueNode
    {
        public GUIQueueAddNodeItemToolTip(CommonEnum.EItemType _itemType, long _itemId, string _countTxt, RectTransform _target)
            : base("client", "win_item_tooltip", ALPackage.EALUIWndLayer.NORMAL, null) { }
    }

    /// <summary>
    /// Stands in for the client's two-button message node: the message goes to MesMgr, where the
    /// host side presses a button.
    /// </summary>
    public class GUIAddQueueWndMes_TwoBtnNode : NPGGUICustomWndQueueNode
    {
        public GUIAddQueueWndMes_TwoBtnNode(string _text, string _btn1Text, Action _onBtn1, string _btn2Text, Action _onBtn2)
            : base("client", "win_mes_two_btn", ALPackage.EALUIWndLayer.NORMAL, null)
        {
            MesMgr.instance.showTwoBtnMes(_text, _btn1Text, _onBtn1, _btn2Text, _onBtn2);
        }
    }

    /// <summary>Stands in for the client's consort data: which consorts the player has.</summary>
    public class PlayerConsortComponent
    {
        public readonly HashSet<long> unlockedConsortIds = new HashSet<long>();

        public bool isConsortUnlock(long _consortId) { return unlockedConsortIds.Contains(_consortId); }

        /// <summary>Host side: the player's consorts, by id.</summary>
        public readonly Dictionary<long, ConsortInfo> consorts = new Dictionary<long, ConsortInfo>();

        public ConsortInfo getConsortInfo(long _consortId)
        {
            ConsortInfo info;
            consorts.TryGetValue(_consortId, out info);
            return info;
        }

        public int getConsortCount() { return consorts.Count; }

        public void addRangeToList(List<ConsortInfo> _list) { _list.AddRange(consorts.Values); }
    }

    /// <summary>Stands in for the client's refresh kinds (ERefreshType); a festival game's value is its activity id.</summary>
    public enum ERefreshType { FestivalGatherCutFruitGame = 14 }

    /// <summary>Stands in for the client's GameResCore: the game's asset-bundle loader.</summary>
    public class GameResCore : ALPackage._AALResourceCore
    {
        public static readonly GameResCore instance = new GameResCore { uiPrefabs = true };
    }
}

namespace FENTEDOR.Customize.Tips
{
    /// <summary>Stands in for the client's centre tip window (GGUIWndCenterTips): its texts go where the centre tip keeps them.</summary>
    public class GGUIWndCenterTips
    {
        public static readonly GGUIWndCenterTips instance = new GGUIWndCenterTips();

        public void showTextInfo(string _text) { GUIAddSceneCenterTip.instance.showTextInfo(_text); }
    }
}
