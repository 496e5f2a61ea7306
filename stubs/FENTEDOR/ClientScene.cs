// Stand-ins for the client's scene helpers: RecursiveGameObject (a scene object whose children
// are found by name; a child that the art would hold is a blank object made on first look-up),
// the asset index base, effects, tweens and the per-frame call.
using System.Collections.Generic;
using UnityEngine;

/// <summary>An asset reference, loaded through the client's resource cores.</summary>
public class BasicResIndexInfo
{
}

namespace FENTEDOR
{
    public class RecursiveGameObject
    {
        private readonly Dictionary<string, RecursiveGameObject> _m_dicChildren = new Dictionary<string, RecursiveGameObject>();

        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }

        public RecursiveGameObject(GameObject _go)
        {
            gameObject = _go;
        }

        /// <summary>The names to leave out of the look-up are art only here: the same as above.</summary>
        public RecursiveGameObject(GameObject _go, HashSet<string> _ignoreNames) : this(_go) { }

        public RecursiveGameObject this[string _name]
        {
            get
            {
                RecursiveGameObject child;
                if (!_m_dicChildren.TryGetValue(_name, out child))
                {
                    GameObject go = new GameObject(_name);
                    go.transform.SetParent(transform);
                    _m_dicChildren[_name] = child = new RecursiveGameObject(go);
                }
                return child;
            }
        }
    }

    /// <summary>A UI effect: a blank object under its parent (the effect is art).</summary>
    public class UISfxObj
    {
        public MonoBehaviour sfxMono;

        public void setGoEnable(bool _enable = true) { sfxMono.gameObject.SetActive(_enable); }
        public void setLocalPos(Vector3 _pos) { sfxMono.transform.localPosition = _pos; }
        public void setLocalRotation(Quaternion _rotation) { sfxMono.transform.localRotation = _rotation; }
        public void setLocalRotation(Vector3 _euler) { sfxMono.transform.localEulerAngles = _euler; }
        public void discard() { Object.Destroy(sfxMono.gameObject); }
    }

    public class UISfxMgr
    {
        public static readonly UISfxMgr instance = new UISfxMgr();

        /// <summary>Makes the effect's blank object under _parent and hands it over at once.</summary>
        public void playUISfx(long _sfxId, Transform _parent, System.Action<UISfxObj> _onLoaded)
        {
            GameObject go = new GameObject("sfx_" + _sfxId);
            go.transform.SetParent(_parent, false);
            _onLoaded?.Invoke(new UISfxObj { sfxMono = go.AddComponent<MonoBehaviour>() });
        }

        /// <summary>As above; the effect ends at the next step of the host clock, which always calls _onDone (whatever the id).</summary>
        public void playUISfx(long _sfxId, Transform _parent, System.Action<UISfxObj> _onLoaded, System.Action _onDone)
        {
            playUISfx(_sfxId, _parent, _onLoaded);
            ALPackage.ALMonoTaskMgr.instance.schedule(0, () => _onDone?.Invoke());
        }
    }

    /// <summary>The tweens of one owner, killed together.</summary>
    public class TweenContainer
    {
        private readonly List<DG.Tweening.Tween> _m_tweens = new List<DG.Tweening.Tween>();

        public void regDoTween(DG.Tweening.Tween _tween) { _m_tweens.Add(_tween); }

        public void killAllDoTween()
        {
            foreach (DG.Tweening.Tween tween in _m_tweens)
                tween.Kill();
            _m_tweens.Clear();
        }
    }

    public class ALResObjListContainer
    {
    }

    public class ALObjLoadedInfo<T>
    {
        public T obj;
    }

    public class _ATALObjResObj<T>
    {
        public ALObjLoadedInfo<T> loadedInfo = new ALObjLoadedInfo<T>();
    }

    /// <summary>The client's actor prefabs: each actor is a blank object named after it (the actor is art), or a copy of the art the host side gave.</summary>
    public class GActorPrefabResObjCore
    {
        public static readonly GActorPrefabResObjCore instance = new GActorPrefabResObjCore();

        /// <summary>Host side: the art of an actor where a job rests on it (a target's colliders), by name; a load hands over a copy.</summary>
        public readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>The form for any asset reference: an actor reference loads as above, another by its name.</summary>
        public void loadObj(BasicResIndexInfo _index, System.Action<_ATALObjResObj<GameObject>> _onLoaded)
        {
            loadObj(_index as GActorIndex ?? new GActorIndex(_index?.ToString()), _onLoaded);
        }

        public void loadObj(GActorIndex _index, System.Action<_ATALObjResObj<GameObject>> _onLoaded)
        {
            _ATALObjResObj<GameObject> resObj = new _ATALObjResObj<GameObject>();
            resObj.loadedInfo.obj = null != _index.actorName && prefabs.TryGetValue(_index.actorName, out GameObject art) ? Object.Instantiate(art) : new GameObject(_index.actorName ?? "actor");
            _onLoaded?.Invoke(resObj);
        }
    }

    /// <summary>The client's sounds: nothing plays; each clip gets an id.</summary>
    public class PlayerAudioMgr
    {
        public static readonly PlayerAudioMgr instance = new PlayerAudioMgr();

        private long _m_lLastId;

        public long playClip(long _clipId) { return ++_m_lLastId; }
        public void stopClip(long _audioId) { }
        public bool isAudioPlaying(long _audioId) { return false; }
    }

    public static class MGTask
    {
        /// <summary>Runs the action once _delay seconds of the host clock have passed.</summary>
        public static void doInUpdate(System.Action _action, float _delay) { ALPackage.ALMonoTaskMgr.instance.schedule(_delay, _action); }
        public static void doInUpdate(System.Action _action, float _delay, bool _ignoreTimeScale) { doInUpdate(_action, _delay); }
        public static void doInNextUpdate(System.Action _action) { ALPackage.ALMonoTaskMgr.instance.schedule(0, _action); }
        public static void doInLateUpdate(System.Action _action, float _delay) { ALPackage.ALMonoTaskMgr.instance.schedule(_delay, _action); }
        public static void doInNextLateUpdate(System.Action _action) { ALPackage.ALMonoTaskMgr.instance.schedule(0, _action); }

        /// <summary>Runs the action every _interval seconds of the host clock (each frame for 0) until the task is disabled.</summary>
        public static ALPackage.ALCommonEnableTaskController tickInUpdate(System.Action _action, float _interval, bool _ignoreTimeScale) { return new ALPackage.ALCommonEnableTaskController(_action, _interval); }
    }

    /// <summary>Calls its action on every frame of the host clock until it is discarded.</summary>
    public class NPMonoTaskFrameCall
    {
        private readonly System.Action _m_dAction;
        private bool _m_bDiscard;

        private NPMonoTaskFrameCall(System.Action _action) { _m_dAction = _action; }

        public static NPMonoTaskFrameCall makeFrameTask(System.Action _action)
        {
            NPMonoTaskFrameCall task = new NPMonoTaskFrameCall(_action);
            ALPackage.ALMonoTaskMgr.instance.schedule(0, task._run);
            return task;
        }

        private void _run()
        {
            if (_m_bDiscard)
                return;
            ALPackage.ALMonoTaskMgr.instance.schedule(0, _run);
            _m_dAction?.Invoke();
        }

        public void discard() { _m_bDiscard = true; }
    }
}

namespace FENTEDOR.Singleton
{
    /// <summary>The client's singletons namespace, which the hotfix imports.</summary>
    public static class SingletonInfo
    {
    }
}

namespace ALUI
{
    /// <summary>The client's UI namespace, which the hotfix imports.</summary>
    public static class ALUIInfo
    {
    }
}

namespace MGAudio
{
    /// <summary>The client's audio namespace, which the hotfix imports.</summary>
    public static class MGAudioInfo
    {
    }
}
