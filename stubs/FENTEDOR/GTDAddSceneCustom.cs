// Stand-in for the client's custom scenes (FENTEDOR.GTDAddSceneCustom, GTDCustomAddSceneMgr,
// TDSceneRefObj, _IDefaultInputDealer, TouchInfo). A scene's objects are art: the scene root is a
// blank RecursiveGameObject whose named children are made on first look-up. The host side enters
// a registered scene by id and hands touches to its input dealer.
using System.Collections.Generic;
using ALPackage;
using UnityEngine;

namespace FENTEDOR
{
    public class TDSceneRefObj : _IALBasicRefObj
    {
        public long id;
        public ALCameraSetting camera_setting = new ALCameraSetting();

        public long _refId { get { return id; } }
    }

    public class TouchInfo
    {
        public Vector2 curPos;
        public int opSerialize;
    }

    public interface _IDefaultInputDealer
    {
        void onPress(GameObject _go, TouchInfo _touchInfo);
        void onUnPress(GameObject _go, TouchInfo _touchInfo);
        void OnDragStart(GameObject _go, TouchInfo _touchInfo, float _pressToDragTime);
        void OnDrag(GameObject _go, Vector2 _delta, TouchInfo _touchInfo);
        void OnDragEnd(GameObject _go, TouchInfo _touchInfo);
        void OnClick(GameObject _go, TouchInfo _touchInfo);
        void OnHold(GameObject _go, TouchInfo _touchInfo, float _holdingTime);
        void OnEnter();
        void OnExit();
    }

    public abstract class GTDAddSceneCustom
    {
        protected RecursiveGameObject _m_dSceneObjs;

        public _IDefaultInputDealer currentInputDealer { get; private set; }

        /// <summary>Host side: the scene's objects (what a touch lands on).</summary>
        public RecursiveGameObject sceneObjs { get { return _m_dSceneObjs; } }

        protected abstract TDSceneRefObj getSceneRef();
        protected abstract HashSet<string> ignoreGameObject();
        protected abstract _IDefaultInputDealer getSceneInputerDealer(TDSceneRefObj _sceneRef);
        protected abstract void onSceneLoaded();
        protected abstract void onSceneDiscarded();
        protected abstract void onActivateScene();
        protected abstract void onSwitchEnterScene();
        protected abstract void onSwitchQuitScene();

        /// <summary>Host side: loads the scene (a blank root), then enters it, as the client does.</summary>
        public void enterScene()
        {
            TDSceneRefObj sceneRef = getSceneRef();
            _m_dSceneObjs = new RecursiveGameObject(new GameObject("scene_" + sceneRef?.id));
            onSceneLoaded();
            currentInputDealer = getSceneInputerDealer(sceneRef);
            // The client's input manager enters the scene's dealer.
            currentInputDealer?.OnEnter();
            onActivateScene();
            onSwitchEnterScene();
        }

        /// <summary>Host side: leaves and discards the scene.</summary>
        public void quitScene()
        {
            onSwitchQuitScene();
            currentInputDealer?.OnExit();
            onSceneDiscarded();
            currentInputDealer = null;
        }
    }

    public class GTDCustomAddSceneMgr
    {
        public static readonly GTDCustomAddSceneMgr instance = new GTDCustomAddSceneMgr();

        public readonly Dictionary<long, GTDAddSceneCustom> scenes = new Dictionary<long, GTDAddSceneCustom>();

        public void regScene(long _sceneId, GTDAddSceneCustom _scene) { scenes[_sceneId] = _scene; }
    }
}

namespace ALPackage
{
    /// <summary>The mono script at the root of a UI prefab.</summary>
    public class _AALBasicUIWndMono : MonoBehaviour
    {
    }
}
