// Stand-ins for the client and engine types that the tame-horse, mountain and intimacy hotfix
// files use and no other stand-in holds. Each says what it stands in for. Ground projection and
// line intersection compute for real (they decide where the player moves and which horse a lasso
// hits); queue nodes of the client's own windows do at once what the flow waits for from them;
// animation, audio and layout do nothing.
using System;
using System.Collections.Generic;
using ALPackage;
using FENTEDOR;
using UnityEngine;

namespace UnityEngine
{
    /// <summary>Stands in for the engine's UnityEngine.HeaderAttribute (an inspector label).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string _header) { header = _header; }
    }

    /// <summary>Stands in for the engine's UnityEngine.LineRenderer: the points are kept, nothing is drawn.</summary>
    public class LineRenderer : Renderer
    {
        private readonly List<Vector3> _m_lPositions = new List<Vector3>();

        public void SetPosition(int _index, Vector3 _position)
        {
            while (_m_lPositions.Count <= _index)
                _m_lPositions.Add(Vector3.zero);
            _m_lPositions[_index] = _position;
        }
    }
}

namespace AL.Grail
{
    /// <summary>Stands in for the client's Vector3 helper (AL.Grail): the point on the ground plane.</summary>
    public static class Vector3PlaneExtensions
    {
        public static Vector2 ToXZPlane(this Vector3 _vec) { return new Vector2(_vec.x, _vec.z); }
    }
}

/// <summary>Stands in for the client's list helper TryGet: the item at the index, or the default when out of range.</summary>
public static class ListTryGetExtension
{
    public static T TryGet<T>(this List<T> _list, int _index)
    {
        return null == _list || _index < 0 || _index >= _list.Count ? default(T) : _list[_index];
    }
}

namespace AL.ASlot
{
    /// <summary>Stands in for the client's Vector3 helper that the lasso imports with AL.ASlot: a copy with another y.</summary>
    public static class Vector3SetYExtensions
    {
        public static Vector3 SetY(this Vector3 _vec, float _y) { return new Vector3(_vec.x, _y, _vec.z); }
    }

    /// <summary>Stands in for the client's geometry line (AL.ASlot.Line): a segment on a plane.</summary>
    public class Line
    {
        public Vector2 start;
        public Vector2 end;

        public Line(Vector2 _start, Vector2 _end)
        {
            start = _start;
            end = _end;
        }
    }

    /// <summary>Stands in for the client's result of a segment intersection (AL.ASlot.Intersection).</summary>
    public enum Intersection
    {
        none,
        tangent,
        intersecting,
    }

    /// <summary>Stands in for the client's geometry helper (AL.ASlot.GeometryHelper): where two segments cross.</summary>
    public static class GeometryHelper
    {
        /// <summary>
        /// intersecting with the crossing point when the two segments cross; tangent when they lie on
        /// one line and overlap (the point is then the first shared end); none otherwise.
        /// </summary>
        public static Intersection IntersectionOf(Line _line1, Line _line2, ref Vector2 _hitPoint)
        {
            Vector2 p = _line1.start;
            Vector2 r = _line1.end - _line1.start;
            Vector2 q = _line2.start;
            Vector2 s = _line2.end - _line2.start;
            float denom = _cross(r, s);
            float qpCrossR = _cross(q - p, r);
            const float eps = 1e-6f;
            if (Math.Abs(denom) < eps)
            {
                if (Math.Abs(qpCrossR) >= eps)
                    return Intersection.none;
                // On one line: overlapping when the projections overlap.
                float rr = Vector2.Dot(r, r);
                if (rr < eps)
                    return Intersection.none;
                float t0 = Vector2.Dot(q - p, r) / rr;
                float t1 = t0 + Vector2.Dot(s, r) / rr;
                float tMin = Math.Min(t0, t1);
                float tMax = Math.Max(t0, t1);
                if (tMax < 0 || tMin > 1)
                    return Intersection.none;
                _hitPoint = p + r * Math.Max(0f, tMin);
                return Intersection.tangent;
            }
            float t = _cross(q - p, s) / denom;
            float u = qpCrossR / denom;
            if (t < 0 || t > 1 || u < 0 || u > 1)
                return Intersection.none;
            _hitPoint = p + r * t;
            return Intersection.intersecting;
        }

        private static float _cross(Vector2 _a, Vector2 _b) { return _a.x * _b.y - _a.y * _b.x; }
    }
}

/// <summary>Stands in for the client's category log (AdvDebug): the parts joined, as a warning.</summary>
public static class AdvDebug
{
    public static void LogWarningCategory(string _category, params object[] _parts)
    {
        UnityEngine.Debug.LogWarning(_category + ": " + string.Concat(_parts));
    }
}

/// <summary>Stands in for the client's Bezier helper: the point of a cubic Bezier curve at t (0 to 1).</summary>
public static class BezierUtils
{
    public static Vector2 CalculateCubicBezierPoint(float _t, Vector2 _p0, Vector2 _p1, Vector2 _p2, Vector2 _p3)
    {
        float u = 1 - _t;
        return _p0 * (u * u * u) + _p1 * (3 * u * u * _t) + _p2 * (3 * u * _t * _t) + _p3 * (_t * _t * _t);
    }
}

/// <summary>
/// Stands in for the client's ground projection (MGUtil.getGroundPosBy*Camera): the point where
/// the camera's ray through a viewport point (0 to 1 on each axis; the screen's aspect) meets the
/// level ground plane at height _groundY. A ray that never meets the plane gives the point on
/// the plane straight below the ray's origin.
/// </summary>
public static partial class MGUtil
{
    public static Vector3 getGroundPosByPerspectiveCamera(Transform _camTrans, float _fov, Vector2 _viewportPos, float _groundY)
    {
        return _groundPosByRay(_camTrans.position, _perspectiveDir(_camTrans.rotation * Vector3.forward, _camTrans.rotation * Vector3.right, _camTrans.rotation * Vector3.up, _fov, _viewportPos), _groundY);
    }

    /// <summary>The form with the camera's position and forward; its right is level (no roll).</summary>
    public static Vector3 getGroundPosByPerspectiveCamera(Vector3 _camPos, Vector3 _camForward, float _fov, Vector2 _viewportPos, float _groundY)
    {
        Vector3 forward = _camForward.normalized;
        Vector3 right = Vector3.Cross(Vector3.up, forward);
        right = right.sqrMagnitude < 1e-8f ? Vector3.right : right.normalized;
        Vector3 up = Vector3.Cross(forward, right);
        return _groundPosByRay(_camPos, _perspectiveDir(forward, right, up, _fov, _viewportPos), _groundY);
    }

    public static Vector3 getGroundPosByOrthographicCamera(Transform _camTrans, float _orthographicSize, Vector2 _viewportPos, float _groundY)
    {
        float aspect = (float)Screen.width / Screen.height;
        Vector3 origin = _camTrans.position
            + (_camTrans.rotation * Vector3.right) * ((_viewportPos.x * 2 - 1) * _orthographicSize * aspect)
            + (_camTrans.rotation * Vector3.up) * ((_viewportPos.y * 2 - 1) * _orthographicSize);
        return _groundPosByRay(origin, _camTrans.rotation * Vector3.forward, _groundY);
    }

    private static Vector3 _perspectiveDir(Vector3 _forward, Vector3 _right, Vector3 _up, float _fov, Vector2 _viewportPos)
    {
        float tanHalf = (float)Math.Tan(_fov * 0.5f * Mathf.Deg2Rad);
        float aspect = (float)Screen.width / Screen.height;
        return _forward + _right * ((_viewportPos.x * 2 - 1) * tanHalf * aspect) + _up * ((_viewportPos.y * 2 - 1) * tanHalf);
    }

    private static Vector3 _groundPosByRay(Vector3 _origin, Vector3 _dir, float _groundY)
    {
        if (Math.Abs(_dir.y) < 1e-6f || (_groundY - _origin.y) / _dir.y < 0)
            return new Vector3(_origin.x, _groundY, _origin.z);
        return _origin + _dir * ((_groundY - _origin.y) / _dir.y);
    }
}

/// <summary>Stands in for the client's consort chat lines table row: the lines and the voice of each.</summary>
public class ConsortMessageRefObj : _IALBasicRefObj
{
    public long id;
    public List<string> content_list = new List<string>();
    public List<long> audio_list = new List<long>();

    public long _refId { get { return id; } }
}

/// <summary>Stands in for the client's consort animator registry: consort animation is visual only.</summary>
public class AnimatorRegisterCenter
{
    public void setLayerWeight(long _globalId, string _layerName, float _weight) { }

    public void doAnimatorCrossFadePlay(long _globalId, string _aniName) { }
}

/// <summary>Stands in for the client's talking-mouth voice player: nothing plays; each voice gets an id and is done at the next step of the host clock.</summary>
public class MouthAudioAniControl
{
    private long _m_lLastId;

    public long playMouthAniAudio(long _globalId, long _audioId, Action _onDone)
    {
        if (null != _onDone)
            ALMonoTaskMgr.instance.schedule(0, _onDone);
        return ++_m_lLastId;
    }
}

/// <summary>Stands in for the client's hero preview scene (visual: its quit callback runs at once).</summary>
public class GUIAddSceneHeroPreview
{
    public void regQuitDelegate(Action _onQuit) { _onQuit?.Invoke(); }
}

/// <summary>Stands in for the client's locked consort preview scene (visual: its quit callback runs at once).</summary>
public class GUIAddSceneLockConsortView
{
    public void regQuitDelegate(Action _onQuit) { _onQuit?.Invoke(); }
}

namespace CommonEnum
{
    /// <summary>Stands in for the client's consort reactions (what a consort plays on an event).</summary>
    public enum EConsortPlayerEffectType
    {
        ECONSORT_PLAYER_EFFECT_TYPE_CHANGECONSORT = 1,
        ECONSORT_PLAYER_EFFECT_TYPE_LIKEVERY,
        ECONSORT_PLAYER_EFFECT_TYPE_NOTLIKE,
    }
}

namespace FENTEDOR
{
    /// <summary>Stands in for the client's refilling-counter ids.</summary>
    public enum ELazyCDType
    {
        ELazyCDType_Consort_CutFruit_Power = 2001,
    }

    /// <summary>Stands in for the client's general table: the rows the hotfix reads.</summary>
    public class GeneralRefObj
    {
        /// <summary>From this many crafts on, making goes through the batch window.</summary>
        public int common_batch_buy_limit;
    }

    /// <summary>Stands in for the client's hero title table row.</summary>
    public class HeroTitleRefObj : _IALBasicRefObj
    {
        public long id;
        public GSpriteIndex spt_icon;

        public long _refId { get { return id; } }
    }

    /// <summary>Stands in for the client's tribe table row.</summary>
    public class TribeResRefObj : _IALBasicRefObj
    {
        public long id;
        public GSpriteIndex spt_icon;

        public long _refId { get { return id; } }
    }

    /// <summary>Stands in for the client's tribe data: its hero, name, and whether the player has it.</summary>
    public class TribeInfo
    {
        public long id;
        public string tribeName;
        public bool hasGot;
        public HeroRefObj tribeHeroRef;
    }

    /// <summary>Stands in for the client's consort position row: its id (rank) and crown icon.</summary>
    public class ConsortPosRefObj
    {
        public long id;
        public GSpriteIndex crown_icon;
    }

    /// <summary>Stands in for the client's consort reaction row: the animation and the chat lines.</summary>
    public class ConsortEffectInfoObj
    {
        public string aniName;
        public long chatId;
    }

    /// <summary>Stands in for the client's consort data: plain data that the host side fills.</summary>
    public class ConsortInfo
    {
        public long id;
        public long charm;
        public long Intimacy;
        public long Experience;
        public long ConsortExp;
        public ConsortPosRefObj CurConsortPosInfo = new ConsortPosRefObj();
        public TribeInfo tribeInfo;

        public global::ConsortRefObj consortRefObj { get { return GRefdataCoreMgr.instance.consortRefCore.getRef(id, true); } }

        public GSpriteIndex getHeadIcon() { return consortRefObj?.icon; }

        public TribeInfo getTribeInfo() { return tribeInfo; }
    }

    /// <summary>Stands in for the client's tab node: which tab of the top window is open (for going back); no window.</summary>
    public class NPGGUICustomTabWndQueueNode : GClientQueueNode
    {
        public readonly string tabName;

        public NPGGUICustomTabWndQueueNode(string _tabName) : base(0) { tabName = _tabName; param = _tabName; }
    }

    /// <summary>Stands in for the client's activity info pop-up node.</summary>
    public class GQueueCommonActivityInfo : GClientQueueNode
    {
        public GQueueCommonActivityInfo(long _activityId) : base(_activityId) { }
    }

    /// <summary>Stands in for the client's reward preview node.</summary>
    public class GQueueActivityRewardPreview : GClientQueueNode
    {
        public readonly long rewardId;

        public GQueueActivityRewardPreview(long _rewardId) : base(_rewardId) { rewardId = _rewardId; }
    }

    /// <summary>
    /// Stands in for the client's item-received pop-up node: the pop-up is visual, so it closes at
    /// the next step of the host clock and calls its close callback (empty lists too).
    /// </summary>
    public class GQueueAddNodeGetItemNode : GClientQueueNode
    {
        /// <summary>Host side: each pop-up made, in order.</summary>
        public static readonly List<GQueueAddNodeGetItemNode> made = new List<GQueueAddNodeGetItemNode>();

        public readonly List<CommonItemData> items;
        public readonly string title;

        public GQueueAddNodeGetItemNode(List<CommonItemData> _items, Action _onClose, string _title) : base(0)
        {
            param = _items;
            items = _items;
            title = _title;
            made.Add(this);
            ALMonoTaskMgr.instance.schedule(0, () => _onClose?.Invoke());
        }
    }

    /// <summary>Stands in for the client's hero preview node.</summary>
    public class GQueueAddNodeHeroPreview : GClientQueueNode
    {
        public readonly HeroRefObj heroRef;

        public GQueueAddNodeHeroPreview(HeroRefObj _heroRef, bool _showGetWay) : base(null == _heroRef ? 0 : _heroRef.id) { heroRef = _heroRef; }
    }

    /// <summary>Stands in for the client's locked consort preview node.</summary>
    public class GQueueAddNodeLockConsortView : GClientQueueNode
    {
        public readonly global::ConsortRefObj consortRef;

        public GQueueAddNodeLockConsortView(global::ConsortRefObj _consortRef) : base(null == _consortRef ? 0 : _consortRef.id) { consortRef = _consortRef; }
    }

    /// <summary>Stands in for the client's hero info node.</summary>
    public class GQueueMainNodeHeroInfo : GClientQueueNode
    {
        public readonly HeroInfo heroInfo;

        public GQueueMainNodeHeroInfo(HeroInfo _heroInfo) : base(null == _heroInfo ? 0 : _heroInfo.heroId) { heroInfo = _heroInfo; }
    }

    /// <summary>Stands in for the client's window node with extra flags: opens a registered window with its param.</summary>
    public class NPGGUICustomWndQueueNodeEx : NPGGUICustomWndQueueNode
    {
        public NPGGUICustomWndQueueNodeEx(bool _needShowCloudBridge, bool _isQuit, bool _needWait, string _assetPath, string _objName, EALUIWndLayer _layer, object _param)
            : base(_assetPath, _objName, _layer, _param, 0, null, _needShowCloudBridge, _isQuit, _needWait) { }
    }

    /// <summary>
    /// Stands in for the client's cache of loaded objects under a root (GameObject_CacheMgrAutoLoad):
    /// popItem hands over an object of the asset at once (an idle one, or a new blank one named
    /// after the asset) with a key of its own; pushBackItem takes it back idle.
    /// </summary>
    public class GameObject_CacheMgrAutoLoad
    {
        private readonly GameObject _m_goRoot;
        private readonly Dictionary<string, List<GameObject>> _m_dicIdle = new Dictionary<string, List<GameObject>>();
        private readonly Dictionary<string, string> _m_dicKeyPath = new Dictionary<string, string>();
        private long _m_lLastKey;

        public GameObject_CacheMgrAutoLoad(string _rootName)
        {
            _m_goRoot = new GameObject(_rootName);
        }

        public void popItem(CommonAssetPathInfo _path, Action<string, GameObject> _onLoaded)
        {
            string path = null == _path ? "" : _path.ToString();
            List<GameObject> idle;
            GameObject go;
            if (_m_dicIdle.TryGetValue(path, out idle) && idle.Count > 0)
            {
                go = idle[idle.Count - 1];
                idle.RemoveAt(idle.Count - 1);
            }
            else
            {
                go = new GameObject(null == _path ? "item" : _path.objName);
            }
            go.SetActive(true);
            string key = (++_m_lLastKey).ToString();
            _m_dicKeyPath[key] = path;
            _onLoaded?.Invoke(key, go);
        }

        public void pushBackItem(string _key, GameObject _go)
        {
            string path;
            if (null == _go || null == _key || !_m_dicKeyPath.TryGetValue(_key, out path))
                return;
            _m_dicKeyPath.Remove(_key);
            _go.SetActive(false);
            _go.transform.SetParent(_m_goRoot.transform, false);
            List<GameObject> idle;
            if (!_m_dicIdle.TryGetValue(path, out idle))
                _m_dicIdle[path] = idle = new List<GameObject>();
            idle.Add(_go);
        }

        public void discard()
        {
            _m_dicIdle.Clear();
            _m_dicKeyPath.Clear();
        }
    }
}
