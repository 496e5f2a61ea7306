// Stand-in for the client's message system (ALPackage.ALMsgSys, MsgRecAction): listeners by
// integer id, called in the order they registered, each with the sent arguments.
using System;
using System.Collections.Generic;

namespace ALPackage
{
    public delegate void MsgRecAction(object[] _params);

    public static class ALMsgSys
    {
        private static readonly Dictionary<int, List<Delegate>> _g_dicListeners = new Dictionary<int, List<Delegate>>();

        internal static void register(Dictionary<int, List<Delegate>> _dic, int _id, Delegate _listener)
        {
            List<Delegate> list;
            if (!_dic.TryGetValue(_id, out list))
                _dic[_id] = list = new List<Delegate>();
            list.Add(_listener);
        }

        internal static void unregister(Dictionary<int, List<Delegate>> _dic, int _id, Delegate _listener)
        {
            List<Delegate> list;
            if (_dic.TryGetValue(_id, out list))
                list.Remove(_listener);
        }

        internal static void send(Dictionary<int, List<Delegate>> _dic, int _id, object[] _params)
        {
            List<Delegate> list;
            if (!_dic.TryGetValue(_id, out list))
                return;
            foreach (Delegate listener in list.ToArray())
            {
                if (listener is MsgRecAction recAction)
                    recAction(_params);
                else if (listener is BroadcastCallBack broadcast)
                    broadcast(_params);
                else
                    ((Action)listener)();
            }
        }

        public static void RegisterMsg(int _id, MsgRecAction _listener) { register(_g_dicListeners, _id, _listener); }
        public static void UnregisterMsg(int _id, MsgRecAction _listener) { unregister(_g_dicListeners, _id, _listener); }
        public static void RegisterMsgAct(int _id, Action _listener) { register(_g_dicListeners, _id, _listener); }
        public static void UnregisterMsgAct(int _id, Action _listener) { unregister(_g_dicListeners, _id, _listener); }
        public static void SendMsg(int _id, params object[] _params) { send(_g_dicListeners, _id, _params); }
        public static void SendMsg(uint _id, params object[] _params) { send(_g_dicListeners, (int)_id, _params); }
    }
}
