using System;
using System.IO;
using System.Linq;
using ALPackage;
using FENTEDOR;
using FENTEDOR.Hotfix;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The host's part, and no more: sets the stand-in client up, loads the hotfix as the client
    /// does (init, the tables, the data components, the version), then reads standard input line
    /// by line: a server packet in hex (main order, sub order, body) goes to the dispatcher,
    /// "open assetPath objName [param]" opens that window through the queue, "click name" clicks
    /// the object of that name in the open windows (the top one first). After each line the host
    /// clock moves on a second. It prints each request the hotfix sends, each window that
    /// opens or closes, the texts set on labels and what the hotfix logs as errors.
    /// </summary>
    public static class Program
    {
        /// <summary>The activities that run here: food, tasks, fruits, on-time gift, archery, puzzle, mountain, intimacy, tame horse, crystal puzzle.</summary>
        private static readonly long[] _g_activityIds = { 12, 13, 14, 16, 950, 990, 1010, 1020, 1030, 1040, 22035 };

        private static int _g_iSentCount;

        public static int Main(string[] _args)
        {
            string tables = _args.Length > 0 ? _args[0] : Path.Combine(AppContext.BaseDirectory, "tables");
            Application.logMessageReceived += (_msg, _stack, _type) =>
            {
                if (_type == LogType.Error || _type == LogType.Exception)
                    Console.WriteLine("error: " + _msg);
            };
            NPGUIQueueMgr.instance.onWndChg += (_wnd, _shown) => Console.WriteLine((_shown ? "window open: " : "window closed: ") + _wnd.assetPath + " " + _wnd.objName);
            ALUGUICommon.onLabelTxt += (_label, _text) => Console.WriteLine("  text " + _label.name + ": " + _text);

            foreach (long activityId in _g_activityIds)
                NPPlayer.instance.commonActivityComponent.setActivityStatus(activityId, EActivityStatus.START);
            // The client's rows of the custom scenes: the camera looks down on the stage from behind.
            foreach (long sceneId in new long[] { 1200001, 1200002, 1500001, 1900002, 1900003, 1900004 })
                GRefdataCoreMgr.instance.tdSceneRefMap.addRef(new TDSceneRefObj { id = sceneId, camera_setting = new ALCameraSetting { cameraPosition = new Vector3(0, 30, -20), focusPosition = new Vector3(0, 0, 10) } });
            // The player's data that archery reads: a team in its team group, 8 of 10 arrows.
            NPPlayer.instance.commonActivityComponent.getActivityInfo(950).ActivityMainRef.team_group_id = 95001;
            NPPlayer.instance.teamComponent.teamGroups[95001] = new TeamGroupInfo { teamGroupId = 95001, myTeamInfo = new TeamInfo { teamId = 1 } };
            NPPlayer.instance.lazyCdComp.setCount(6, 0, 8, 10);
            // Cut-fruit energy 5 of 10, and a few of the items the activities spend (with their rows in
            // the client's item table): lassos, woods, totems, jewels and the two puzzle potions.
            NPPlayer.instance.lazyCdComp.setCount(2001, 0, 5, 10);
            foreach (long itemId in new long[] { 4101, 4102, 2101, 2102, 2201, 2202, 3101, 3102, 3103, 6001, 7001 })
            {
                GRefdataCoreMgr.instance.bagItemCore.addRef(new BagItemRefObj { id = itemId, transName = "#item_" + itemId, spt_icon = new GSpriteIndex("item_" + itemId), tex_icon = new GTextureIndex("item_" + itemId, "") });
                NPPlayer.instance.bagComp.addItem(CommonEnum.EItemType.ITEM, itemId, 10);
            }
            RefdataResCore.instance.rootFolder = tables;

            HotfixMain.init();
            HotfixMain.initRefdata();
            HotfixMain.initDataComponent();
            HotfixMain.setSCVersion();
            _printSent();

            string line;
            while (null != (line = Console.ReadLine()))
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line);
                if (line.StartsWith("open "))
                    _open(line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries));
                else if (line.StartsWith("click "))
                    _click(line.Substring(6).Trim());
                else if (line == "back")
                    NPGUIQueueMgr.instance.DoUIRollBackByEsc();
                else if (line.StartsWith("wait ") && int.TryParse(line.Substring(5), out int seconds))
                {
                    for (int i = 1; i < seconds; i++)
                        ALMonoTaskMgr.instance.step(1f);
                }
                else
                    _receive(Convert.FromHexString(line.Replace(" ", "")));
                ALMonoTaskMgr.instance.step(1f);
                _printSent();
                _printTips();
            }
            return 0;
        }

        private static void _open(string[] _parts)
        {
            if (_parts.Length < 3)
            {
                Console.WriteLine("usage: open <assetPath> <objName> [param]");
                return;
            }
            object param = null;
            if (_parts.Length > 3)
                param = long.TryParse(_parts[3], out long number) ? number : (object)_parts[3];
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(_parts[1], _parts[2], EALUIWndLayer.NORMAL, param));
        }

        private static void _click(string _name)
        {
            foreach (NPGGUICustomWndQueueNode node in Enumerable.Reverse(NPGUIQueueMgr.instance.nodes).ToList())
            {
                Transform found = _find(node.wnd.wnd.transform, _name);
                if (null != found && ALUGUICommon.click(found.gameObject))
                    return;
            }
            Console.WriteLine("nothing to click named " + _name);
        }

        private static Transform _find(Transform _trans, string _name)
        {
            if (_trans.gameObject.name == _name && _trans.gameObject.activeInHierarchy)
                return _trans;
            for (int i = 0; i < _trans.childCount; i++)
            {
                Transform found = _find(_trans.GetChild(i), _name);
                if (null != found)
                    return found;
            }
            return null;
        }

        private static void _receive(byte[] _packet)
        {
            if (!NPGSProtocolDispather.instance.dealPacket(_packet))
                Console.WriteLine("dropped: no dealer takes " + string.Join("/", _packet.Take(2)));
        }

        private static int _g_iTipCount;

        /// <summary>The centre tips shown since the last line.</summary>
        private static void _printTips()
        {
            for (; _g_iTipCount < GUIAddSceneCenterTip.shown.Count; _g_iTipCount++)
                Console.WriteLine("  tip: " + GUIAddSceneCenterTip.shown[_g_iTipCount]);
        }

        private static void _printSent()
        {
            for (; _g_iSentCount < NPGSClientListener.sentPackets.Count; _g_iSentCount++)
            {
                var sent = NPGSClientListener.sentPackets[_g_iSentCount];
                Console.WriteLine("request " + sent.Item1.getMainOrder() + "/" + sent.Item1.getSubOrder() + " " + sent.Item1.GetType().Name + " " + sent.Item1);
            }
        }
    }
}
