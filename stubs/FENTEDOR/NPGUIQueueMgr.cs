// Stand-in for the client's window queue (FENTEDOR.NPGUIQueueMgr, NPGGUICustomWndQueueNode,
// GUIAddSceneCloudBridge): a node names a window by asset path and object name; the queue keeps
// the nodes that were added, in order.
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
        public long dtClosedTime;
        public Action closeCallBack;

        public NPGGUICustomWndQueueNode(string _assetPath, string _objName, EALUIWndLayer layer = EALUIWndLayer.NORMAL, object param = null,
            long dtClosedTime = 0, Action closeCallBack = null, bool needShowCloudBridge = true, bool isQuit = false, bool needWait = false,
            bool needCloudBridgeUntilGetData = false)
        {
            assetPath = _assetPath;
            objName = _objName;
            this.layer = layer;
            this.param = param;
            this.dtClosedTime = dtClosedTime;
            this.closeCallBack = closeCallBack;
        }
    }

    public class NPGUIQueueMgr
    {
        public static readonly NPGUIQueueMgr instance = new NPGUIQueueMgr();

        public readonly List<NPGGUICustomWndQueueNode> nodes = new List<NPGGUICustomWndQueueNode>();

        public void AddNode(NPGGUICustomWndQueueNode _node) { nodes.Add(_node); }
    }

    public class GUIAddSceneCloudBridge
    {
        public static readonly GUIAddSceneCloudBridge instance = new GUIAddSceneCloudBridge();

        public void setCanHideWnd(object _wnd) { }
    }
}
