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
    /// "open assetPath objName [param]" opens that window through the queue, "click name [n]" clicks
    /// the n-th object of that name in an open window (the top one first); the other lines do the rest
    /// of the client's part (see USAGE). After each line the host clock moves on a second in frames
    /// of 0.05 s. It prints each request the hotfix sends (and its body in hex), each window that
    /// opens or closes, the texts set on labels, the tips, message boxes and badge counts, and what
    /// the hotfix logs as errors. A line that fails prints a usage line or the error, and the run goes on.
    /// </summary>
    public static class Program
    {
        /// <summary>The activities that run here: food, tasks, fruits, on-time gift, archery, puzzle, mountain, intimacy, tame horse, crystal puzzle.</summary>
        private static readonly long[] _g_activityIds = { 12, 13, 14, 16, 950, 990, 1010, 1020, 1030, 1040, 22035 };

        private const string USAGE = "usage: <hex packet> | open <assetPath> <objName> [param] | click <name> [<n>] | press <name> [<n>] [<x> <y>] | touch <down|move|up> <x> <y>"
            + " | mes <button> | effect <TYPE> [info] | status <activityId> <state> | back | wait <seconds>";

        /// <summary>One frame of the host clock, in seconds.</summary>
        private const float FRAME = 0.05f;

        private static int _g_iSentCount;

        /// <summary>The texts that labels showed during the line being handled.</summary>
        private static readonly System.Collections.Generic.Dictionary<UnityEngine.UI.Text, string> _g_dicLineTexts = new System.Collections.Generic.Dictionary<UnityEngine.UI.Text, string>();

        public static int Main(string[] _args)
        {
            string tables = _args.Length > 0 ? _args[0] : Path.Combine(AppContext.BaseDirectory, "tables");
            Application.logMessageReceived += (_msg, _stack, _type) =>
            {
                if (_type == LogType.Error || _type == LogType.Exception)
                    Console.WriteLine("error: " + _msg);
                else if (_msg.StartsWith("client window "))
                    Console.WriteLine("window open: " + _msg);
            };
            NPGUIQueueMgr.instance.onWndChg += (_wnd, _shown) => Console.WriteLine((_shown ? "window open: " : "window closed: ") + _wnd.assetPath + " " + _wnd.objName);
            // A label that shows the same text again within a line (frame by frame) is printed once.
            ALUGUICommon.onLabelTxt += (_label, _text) =>
            {
                if (_g_dicLineTexts.TryGetValue(_label, out string last) && last == _text)
                    return;
                _g_dicLineTexts[_label] = _text;
                Console.WriteLine("  text " + _label.name + ": " + _text);
            };
            RefdataRedTipMgr.instance.onCountChg += (_id, _count) => Console.WriteLine("  badge " + _id + ": " + _count);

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
            // the client's item table): lassos, woods, totems, jewels, the two puzzle potions and an
            // arrow pack (its use row gives 5 arrows), and a store-room key.
            NPPlayer.instance.lazyCdComp.setCount(2001, 0, 5, 10);
            GRefdataCoreMgr.instance.bagItemUseCore.addRef(new BagItemUseRefObj { id = 8002, option_item_list = new System.Collections.Generic.List<CommonCostItem> { CommonCostItem.readFromStr("ITEM:8001:5") } });
            foreach (long itemId in new long[] { 4101, 4102, 2101, 2102, 2201, 2202, 3101, 3102, 3103, 6001, 7001, 8002, 9602 })
            {
                GRefdataCoreMgr.instance.bagItemCore.addRef(new BagItemRefObj { id = itemId, transName = "#item_" + itemId, spt_icon = new GSpriteIndex("item_" + itemId), tex_icon = new GTextureIndex("item_" + itemId, "") });
                NPPlayer.instance.bagComp.addItem(CommonEnum.EItemType.ITEM, itemId, 10);
            }
            // Two heroes (mountain's dispatch) and two consorts with their rows (intimacy's consort window and gifts).
            NPPlayer.instance.heroComp.heroes[7] = new HeroInfo { heroId = 7, heroName = "Ann", heroRef = new HeroRefObj { id = 7, head_icon = new GSpriteIndex("head_7") }, tribeInfo = new TribeInfo { id = 1, tribeName = "north", hasGot = true } };
            NPPlayer.instance.heroComp.heroes[8] = new HeroInfo { heroId = 8, heroName = "Bo", heroRef = new HeroRefObj { id = 8, head_icon = new GSpriteIndex("head_8") }, tribeInfo = new TribeInfo { id = 2, tribeName = "south", hasGot = true } };
            foreach (long consortId in new long[] { 501, 502 })
            {
                GRefdataCoreMgr.instance.consortRefCore.addRef(new ConsortRefObj { id = consortId, icon = new GSpriteIndex("consort_" + consortId), transName = "consort_" + consortId });
                NPPlayer.instance.consortComp.consorts[consortId] = new ConsortInfo { id = consortId, Intimacy = consortId - 490, charm = consortId - 440, CurConsortPosInfo = new ConsortPosRefObj { id = 3 } };
            }
            // The client's rows that the sample tables and inputs name: the necklaces' items (not held), the
            // rewards of the fruit platters, puzzle boxes and archery spoils, archery's team boxes and its
            // store-room box (its key 9602 is held, above), the puzzle maps' reward packs (one of each
            // held, with their use rows) and the alliance flag of the help seekers.
            foreach (long itemId in new long[] { 3201, 3202, 6301, 6302, 7301, 7302 })
                GRefdataCoreMgr.instance.bagItemCore.addRef(new BagItemRefObj { id = itemId, transName = "#item_" + itemId, spt_icon = new GSpriteIndex("item_" + itemId), tex_icon = new GTextureIndex("item_" + itemId, "") });
            foreach (long rewardId in new long[] { 9101, 9102, 9201, 9211, 9401, 9402 })
                GRefdataCoreMgr.instance.rewardMap.addRef(new RewardRefObj { id = rewardId, items = CommonCostItem.readList("ITEM:4101:" + rewardId % 10 + ";ITEM:6001:2") });
            foreach (long boxId in new long[] { 9501, 9502 })
                GRefdataCoreMgr.instance.commonBoxRefCore.addRef(new CommonBoxRefObj { id = boxId, close_icon = new GSpriteIndex("box_" + boxId), item = CommonCostItem.readFromStr("ITEM:7001:" + boxId % 10) });
            GRefdataCoreMgr.instance.storeRoomBoxRefCore.addRef(new StoreRoomBoxRefObj { id = 9601, need_item = CommonCostItem.readFromStr("ITEM:9602:1"), reward_id = 9401, spt_icon_ex = new GSpriteIndex("box_9601"), continue_time = 7200, show_desc = "#store_box_9601" });
            foreach (long itemId in new long[] { 6301, 6302, 7301, 7302 })
            {
                GRefdataCoreMgr.instance.bagItemUseCore.addRef(new BagItemUseRefObj { id = itemId, option_item_list = CommonCostItem.readList("ITEM:2101:3;ITEM:2201:3") });
                NPPlayer.instance.bagComp.addItem(CommonEnum.EItemType.ITEM, itemId, 1);
            }
            GRefdataCoreMgr.instance.allianceFlagRefCore.addRef(new AllianceFlagRefObj { id = 1, icon = new GSpriteIndex("alliance_flag_1") });
            // Placeholder art: archery's two targets (three body parts that the bow aims at, 10 ahead of
            // the slot, and the marker anchor) and the three horses, blank objects with a box collider.
            foreach (string actor in new[] { "archery_enemy_soldier", "archery_enemy_captain" })
            {
                GameObject art = new GameObject(actor);
                art.SetActive(false);
                Transform animator = _child(_child(art.transform, "animator", new Vector3(-1.5f, 0, 10)), "collider", Vector3.zero);
                _child(art.transform, "ui_follow", new Vector3(-1.5f, 0, 10));
                for (int i = 1; i <= 3; i++)
                {
                    Transform part = _child(animator, "part_" + i, new Vector3(0, 4 - 4 * i, 0));
                    part.localScale = new Vector3(2, 4, 4);
                    part.gameObject.layer = 24;
                    part.gameObject.AddComponent<BoxCollider>();
                }
                GActorPrefabResObjCore.instance.prefabs[actor] = art;
            }
            for (int i = 1; i <= 3; i++)
            {
                GameObject horse = new GameObject("tame_horse_" + i);
                horse.SetActive(false);
                horse.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
                GActorPrefabResObjCore.instance.prefabs["tame_horse_" + i] = horse;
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
                _g_dicLineTexts.Clear();
                float seconds = 1;
                try
                {
                    seconds = _deal(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), line);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + ((e as System.Reflection.TargetInvocationException)?.InnerException ?? e).Message);
                }
                try
                {
                    for (int i = (int)Math.Round(seconds / FRAME); i > 0; i--)
                        ALMonoTaskMgr.instance.step(FRAME);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
                _printSent();
                _printTips();
                _printMes();
            }
            return 0;
        }

        /// <summary>Handles one line; returns the seconds that the clock moves on after it.</summary>
        private static float _deal(string[] _parts, string _line)
        {
            switch (_parts[0])
            {
                case "open":
                    _open(_line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries));
                    return 1;
                case "click" when _parts.Length == 2 || _parts.Length == 3 && int.TryParse(_parts[2], out int clickRow) && clickRow > 0:
                    _click(_parts[1], _parts.Length == 3 ? int.Parse(_parts[2]) : 1);
                    return 1;
                case "press" when _parts.Length >= 2 && _parts.Length <= 5 && (_parts.Length % 2 == 0 || int.TryParse(_parts[2], out int pressRow) && pressRow > 0):
                    _press(_parts);
                    return 1;
                case "touch" when _parts.Length == 4 && float.TryParse(_parts[2], out float x) && float.TryParse(_parts[3], out float y):
                    if (!_touch(_parts[1], new Vector2(x, y)))
                        Console.WriteLine(USAGE);
                    return 1;
                case "mes" when _parts.Length == 2:
                    _mes(_parts[1]);
                    return 1;
                case "effect" when _parts.Length > 1:
                    if (null == typeof(HotfixMain).Assembly.GetType("FENTEDOR.Hotfix.HotfixPlayerEffect_" + _parts[1]))
                        Console.WriteLine("no effect named " + _parts[1]);
                    else
                        PlayerEffectSerializeInfo.dealEffect(PlayerEffectSerializeInfo.readEffectList(_parts[1] + ":" + (_parts.Length > 2 ? string.Join(" ", _parts.Skip(2)) : "")), null);
                    return 1;
                case "status" when _parts.Length == 3 && long.TryParse(_parts[1], out long activityId) && Enum.TryParse(_parts[2], out EActivityStatus status):
                    NPPlayer.instance.commonActivityComponent.setActivityStatus(activityId, status);
                    return 1;
                case "back" when _parts.Length == 1:
                    if (NPGUIQueueMgr.instance.nodes.Count > 0)
                        NPGUIQueueMgr.instance.nodes.Last().wnd.onClickBackBtn();
                    return 1;
                case "wait" when _parts.Length == 2 && float.TryParse(_parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float wait) && wait >= 0:
                    return wait;
            }
            byte[] packet = null;
            try { packet = Convert.FromHexString(_line.Replace(" ", "")); }
            catch (FormatException) { }
            if (null == packet || packet.Length < 2)
                Console.WriteLine(USAGE);
            else
                _receive(packet);
            return 1;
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

        private static void _click(string _name, int _row)
        {
            if (!_onNamed(_name, _row, _go => ALUGUICommon.click(_go)))
                Console.WriteLine("nothing to click named " + _name);
        }

        /// <summary>The pointer-down and then pointer-up handlers of the object of that name (the n-th, at the screen point, when given).</summary>
        private static void _press(string[] _parts)
        {
            int row = _parts.Length % 2 == 1 ? int.Parse(_parts[2]) : 1;
            Vector2 pos = _parts.Length >= 4 ? new Vector2(float.Parse(_parts[_parts.Length - 2]), float.Parse(_parts[_parts.Length - 1])) : Vector2.zero;
            if (!_onNamed(_parts[1], row, _go => ALUGUICommon.press(_go) | ALUGUICommon.press(_go, pos)))
                Console.WriteLine("nothing to press named " + _parts[1]);
        }

        /// <summary>Calls _action on the _row-th object of that name in each open window (the top one first) until one takes it.</summary>
        private static bool _onNamed(string _name, int _row, Func<GameObject, bool> _action)
        {
            foreach (NPGGUICustomWndQueueNode node in Enumerable.Reverse(NPGUIQueueMgr.instance.nodes).ToList())
            {
                int row = _row;
                Transform found = _find(node.wnd.wnd.transform, _name, ref row);
                if (null != found && _action(found.gameObject))
                    return true;
            }
            return false;
        }

        private static int _g_iTouchSerialize;
        private static Vector2 _g_vTouchPos;
        private static bool _g_bDragging;
        private static float _g_fPressTime;

        /// <summary>
        /// A touch at the screen point, as the client's input manager hands it to the input dealer of the
        /// custom scene that is entered: with the object that a ray from the scene
        /// camera through the point hits. A move after a press drags; a release without a drag clicks.
        /// </summary>
        private static bool _touch(string _phase, Vector2 _pos)
        {
            _IDefaultInputDealer dealer = GTDCustomAddSceneMgr.instance.scenes.Values.Select(_s => _s.currentInputDealer).LastOrDefault(_d => null != _d);
            if (null == dealer)
            {
                Console.WriteLine("no scene entered to touch");
                return true;
            }
            GameObject go = null;
            if (null != WCGCameraController.instance.controlCamera && Physics.Raycast(WCGCameraController.instance.controlCamera.ScreenPointToRay(_pos), out RaycastHit hit, float.MaxValue, -1))
                go = hit.collider.gameObject;
            if (_phase == "down")
                _g_iTouchSerialize++;
            TouchInfo touch = new TouchInfo { curPos = _pos, opSerialize = _g_iTouchSerialize };
            switch (_phase)
            {
                case "down":
                    _g_bDragging = false;
                    _g_fPressTime = Time.realtimeSinceStartup;
                    dealer.onPress(go, touch);
                    break;
                case "move":
                    if (!_g_bDragging)
                        dealer.OnDragStart(go, touch, Time.realtimeSinceStartup - _g_fPressTime);
                    _g_bDragging = true;
                    dealer.OnDrag(go, _pos - _g_vTouchPos, touch);
                    break;
                case "up":
                    dealer.onUnPress(go, touch);
                    if (_g_bDragging)
                        dealer.OnDragEnd(go, touch);
                    else
                        dealer.OnClick(go, touch);
                    _g_bDragging = false;
                    break;
                default:
                    return false;
            }
            _g_vTouchPos = _pos;
            return true;
        }

        /// <summary>Presses a button of the last open message box, by its number (from 0) or its text.</summary>
        private static void _mes(string _button)
        {
            MesMgr.MesInfo mes = MesMgr.instance.shown.LastOrDefault();
            int index = null == mes ? -1 : int.TryParse(_button, out int number) ? number : mes.btnTexts.IndexOf(_button);
            if (index < 0 || index >= mes.btnTexts.Count)
            {
                Console.WriteLine(null == mes ? "no message box open" : "no button " + _button + " in the message box");
                return;
            }
            MesMgr.instance.click(index);
        }

        private static readonly System.Collections.Generic.HashSet<MesMgr.MesInfo> _g_setMesShown = new System.Collections.Generic.HashSet<MesMgr.MesInfo>();

        /// <summary>The message boxes shown since the last line, with their buttons.</summary>
        private static void _printMes()
        {
            foreach (MesMgr.MesInfo mes in MesMgr.instance.shown)
            {
                if (_g_setMesShown.Add(mes))
                    Console.WriteLine("  message: " + mes.text + " [" + string.Join("] [", mes.btnTexts.Select((_text, _i) => _i + ": " + _text)) + "]");
            }
        }

        private static Transform _child(Transform _parent, string _name, Vector3 _pos)
        {
            Transform trans = new GameObject(_name).transform;
            trans.SetParent(_parent, false);
            trans.localPosition = _pos;
            return trans;
        }

        /// <summary>The _row-th active object of that name under _trans, depth first; _row counts down the ones passed.</summary>
        private static Transform _find(Transform _trans, string _name, ref int _row)
        {
            if (_trans.gameObject.name == _name && _trans.gameObject.activeInHierarchy && --_row == 0)
                return _trans;
            for (int i = 0; i < _trans.childCount; i++)
            {
                Transform found = _find(_trans.GetChild(i), _name, ref _row);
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
                Console.WriteLine("request " + sent.Item1.getMainOrder() + "/" + sent.Item1.getSubOrder() + " " + sent.Item1.GetType().Name + " " + sent.Item1 + " body " + Convert.ToHexString(sent.Item2, 2, sent.Item2.Length - 2));
            }
        }
    }
}
