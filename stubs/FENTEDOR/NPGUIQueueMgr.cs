// Stand-in for the client's window queue (FENTEDOR.NPGUIQueueMgr, NPGGUICustomWndQueueNode,
// GUIAddSceneCloudBridge): a node names a registered window by asset path and object name (and
// a custom scene to enter first, when it gives one); adding it opens that window with the node's
// param on top of the queue. Rolling back closes the top window and calls the node's close
// callback.
using System;
using System.Collections.Generic;
using ALPackage;

namespace FENTEDOR
{
    public class NPGGUICustomWndQueueNode
    {
        public string assetPath;
        public string objName;
        public EALUIWndLayer layer;
        public object param;
        public long sceneId;
        public Action closeCallBack;
        public NPGGUIWndCustom wnd;

        public NPGGUICustomWndQueueNode(string _assetPath, string _objName, EALUIWndLayer layer = EALUIWndLayer.NORMAL, object param = null,
            long _sceneId = 0, Action closeCallBack = null, bool needShowCloudBridge = true, bool isQuit = false, bool needWait = false,
            bool needCloudBridgeUntilGetData = false, long dtClosedTime = 0)
        {
            assetPath = _assetPath;
            objName = _objName;
            this.layer = layer;
            this.param = param;
            sceneId = _sceneId;
            this.closeCallBack = closeCallBack;
        }

        /// <summary>A node that goes back to the client's main scene: the open windows close first.</summary>
        public virtual bool backToMain { get { return false; } }
    }

    public class NPGUIQueueMgr
    {
        public static readonly NPGUIQueueMgr instance = new NPGUIQueueMgr();

        /// <summary>The open nodes, the top last.</summary>
        public readonly List<NPGGUICustomWndQueueNode> nodes = new List<NPGGUICustomWndQueueNode>();

        /// <summary>Host side: a window shown (true) or closed (false).</summary>
        public event Action<NPGGUIWndCustom, bool> onWndChg;

        public void AddNode(NPGGUICustomWndQueueNode _node)
        {
            while (_node.backToMain && nodes.Count > 0)
                DoUIRollBackByEsc();
            GTDAddSceneCustom scene;
            if (0 != _node.sceneId && GTDCustomAddSceneMgr.instance.scenes.TryGetValue(_node.sceneId, out scene))
                scene.enterScene();
            _node.wnd = NPGGUICustomWndMgr.instance.getWnd(_node.assetPath, _node.objName, _node.layer);
            if (null == _node.wnd)
            {
                // The client's own windows (the "client" asset path) are not here; any other
                // unregistered window is an error.
                if ("client" == _node.assetPath)
                    UnityEngine.Debug.Log("client window " + _node.objName);
                else
                    UnityEngine.Debug.LogError("no window registered for " + _node.assetPath + " " + _node.objName);
                return;
            }
            nodes.Add(_node);
            _node.wnd.showWnd(_node.param);
            onWndChg?.Invoke(_node.wnd, true);
        }

        private void _close(NPGGUICustomWndQueueNode _node)
        {
            nodes.Remove(_node);
            _node.wnd.hideWnd();
            onWndChg?.Invoke(_node.wnd, false);
            GTDAddSceneCustom scene;
            if (0 != _node.sceneId && GTDCustomAddSceneMgr.instance.scenes.TryGetValue(_node.sceneId, out scene))
                scene.quitScene();
            _node.closeCallBack?.Invoke();
        }

        public void DoUIRollBackByEsc()
        {
            if (nodes.Count > 0)
                _close(nodes[nodes.Count - 1]);
        }

        public void DoUIRollBackByEscByType(Type _wndType)
        {
            NPGGUICustomWndQueueNode node = nodes.FindLast(_n => _wndType.IsInstanceOfType(_n.wnd));
            if (null != node)
                _close(node);
        }

        public void forceCloseLastNode() { DoUIRollBackByEsc(); }

        public void quitCurAndAddNode(NPGGUICustomWndQueueNode _node)
        {
            DoUIRollBackByEsc();
            AddNode(_node);
        }

        public void OpenRollBack(int _serialize = 0) { }
        public void CloseRollBack(int _serialize = 0) { }
    }

    public class GUIAddSceneCloudBridge
    {
        public static readonly GUIAddSceneCloudBridge instance = new GUIAddSceneCloudBridge();

        public void setCanHideWnd(object _wnd) { }

        /// <summary>The cloud transition is visual: the action runs at once.</summary>
        public void showCloudBridge(Action _action) { _action?.Invoke(); }
    }
}
