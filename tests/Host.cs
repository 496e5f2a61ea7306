using System;
using System.Collections.Generic;
using System.Linq;
using ALBasicProtocolPack;
using ALPackage;
using FENTEDOR;
using FENTEDOR.Hotfix;
using Xunit;

// The hotfix runs on one host (singletons, one clock), so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Hotfix.Tests
{
    [CollectionDefinition("Host")]
    public class HostCollection : ICollectionFixture<RefdataFixture>
    {
    }

    /// <summary>The host's part, as the client does it.</summary>
    public static class Host
    {
        private static bool _g_bHotfixInited;

        /// <summary>The client's first call: HotfixMain.init (windows, scenes, dealers, table patchers), once.</summary>
        public static void initHotfix()
        {
            if (!_g_bHotfixInited)
                HotfixMain.init();
            _g_bHotfixInited = true;
        }

        /// <summary>An item stack as the server writes it.</summary>
        public static Common.Common_ItemInfo item(int _type, long _subId, long _count)
        {
            ALProtocolBuf buf = ALProtocolBuf.allocate(20);
            buf.putInt(_type);
            buf.putLong(_subId);
            buf.putLong(_count);
            buf.setPosition(0);
            Common.Common_ItemInfo info = new Common.Common_ItemInfo();
            info.ReadUnzipBuf(buf, -1);
            return info;
        }

        /// <summary>The errors (or the messages of _logType) logged while _action runs.</summary>
        public static List<string> errors(Action _action, UnityEngine.LogType _logType = UnityEngine.LogType.Error)
        {
            List<string> got = new List<string>();
            UnityEngine.Application.LogCallback listener = (_msg, _stack, _type) => { if (_type == _logType) got.Add(_msg); };
            UnityEngine.Application.logMessageReceived += listener;
            try { _action(); }
            finally { UnityEngine.Application.logMessageReceived -= listener; }
            return got;
        }

        /// <summary>The texts set on labels while _action runs, by label name.</summary>
        public static Dictionary<string, string> labels(Action _action)
        {
            Dictionary<string, string> got = new Dictionary<string, string>();
            Action<UnityEngine.UI.Text, string> listener = (_label, _text) => got[_label.name] = _text;
            ALUGUICommon.onLabelTxt += listener;
            try { _action(); }
            finally { ALUGUICommon.onLabelTxt -= listener; }
            return got;
        }

        /// <summary>The texts set on labels while _action runs, in order, as "label: text"; with _label, that label's texts alone.</summary>
        public static List<string> texts(Action _action, string _label = null)
        {
            List<string> got = new List<string>();
            Action<UnityEngine.UI.Text, string> listener = (_l, _t) =>
            {
                if (null == _label)
                    got.Add(_l.name + ": " + _t);
                else if (_l.name == _label)
                    got.Add(_t);
            };
            ALUGUICommon.onLabelTxt += listener;
            try { _action(); }
            finally { ALUGUICommon.onLabelTxt -= listener; }
            return got;
        }

        /// <summary>
        /// The client's data start, after a discard as on a new login: account settings, the ten
        /// components, then MGGame.aftInitHotfixData with the result.
        /// </summary>
        public static void initComponents()
        {
            initHotfix();
            HotfixMain.discard();
            MGGame.instance.hotfixDataInitResult = null;
            HotfixMain.initDataComponent();
        }

        /// <summary>A packet from the server: the reply's orders and body, as the connection hands it over.</summary>
        public static bool receive(_IALProtocolStructure _reply)
        {
            return NPGSProtocolDispather.instance.dealPacket(_reply.makeFullPackage());
        }

        /// <summary>The argument lists that reach a listener of the event id while _action runs.</summary>
        public static List<object[]> listen(int _id, Action _action)
        {
            List<object[]> got = new List<object[]>();
            MsgRecAction listener = _params => got.Add(_params);
            ALMsgSys.RegisterMsg(_id, listener);
            try { _action(); }
            finally { ALMsgSys.UnregisterMsg(_id, listener); }
            return got;
        }

        /// <summary>The bytes of the requests sent while _action runs.</summary>
        public static List<byte[]> sent(Action _action)
        {
            int before = NPGSClientListener.sentPackets.Count;
            _action();
            return NPGSClientListener.sentPackets.Skip(before).Select(_p => _p.Item2).ToList();
        }

        /// <summary>The orders of each request, as "main/sub".</summary>
        public static List<string> orders(List<byte[]> _sent)
        {
            return _sent.Select(_p => _p[0] + "/" + _p[1]).ToList();
        }

        /// <summary>A request read back from the bytes after its two order bytes.</summary>
        public static T decode<T>(byte[] _packet) where T : _IALProtocolStructure, new()
        {
            T msg = new T();
            msg.readPackage(_packet.Skip(2).ToArray());
            return msg;
        }

        /// <summary>The requests of T's orders among _sent, read back.</summary>
        public static List<T> requests<T>(List<byte[]> _sent) where T : _IALProtocolStructure, new()
        {
            T probe = new T();
            return _sent.Where(_p => _p[0] == probe.getMainOrder() && _p[1] == probe.getSubOrder()).Select(decode<T>).ToList();
        }
    }
}
