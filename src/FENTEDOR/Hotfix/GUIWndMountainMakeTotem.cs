/*
 * A sub-window lets the player pick one of three wood tabs, shows the totem that wood makes with
 * its score, and sends a make request. When it receives the totem message, it plays an effect and
 * then queues a reward window. _onWndInitDoneMG reads the bound properties and builds one tab per
 * toggle, pairing togList[i] with woodId1..3 in order. _onShowWndMG registers for
 * Mountain_Get_Totem and selects initWoodId. Tab clicks reach _onTabSelect through onClickButton,
 * which stores the wood id that _onClickBuild later reads. Hiding unregisters the message and
 * drops the effect; discarding also drops the tabs.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ALPackage;
using WCGBEProtocol;
using Common;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Pairs a wood id with its tab script; it carries that pair into the tab constructor during
    /// init.
    /// </summary>
    [Serializable]
    public class GGUIMountainMakeTotemWoodTabMono
    {
        [Header("木头id")]
        public long woodId;
        [Header("通用页签脚本")]
        public GGUIMonoCommonTab monoTab;

        public GGUIMountainMakeTotemWoodTabMono(long _woodId, GGUIMonoCommonTab _monoTab)
        {
            this.woodId = _woodId;
            this.monoTab = _monoTab;
        }
    }

    public class GUIWndMountainMakeTotem : NPGGUIPrefabSubWndCustom
    {
        #region Inspector非托管字段
        public GameObject btnBuild;
        public TextEx txtTotemName;
        public TextEx txtTotemValue;
        public GameObject sfxParent;
        /// <summary>
        /// Indices line up with woodGoList: tab i shows woodGoList[i] when selected.
        /// </summary>
        public GGUIMonoCommonTab[] togList;
        public GameObject[] woodGoList;
        /// <summary>
        /// woodId1, woodId2 and woodId3 go, in that order, to togList[0], togList[1] and
        /// togList[2].
        /// </summary>
        public int woodId1;
        public int woodId2;
        public int woodId3;
        /// <summary>
        /// Wood id selected on each show; if no tab holds it, nothing is selected and
        /// _m_curSelectWoodId stays -1.
        /// </summary>
        public int initWoodId;
        #endregion

        #region 私有变量
        //页签列表
        private List<GUIWndMountainMakeTotemTab> _m_lTabWndList;
        //当前选择的
        private GUIWndMountainMakeTotemTab _m_wSelectTabWnd;
        //当前选择木头id
        private long _m_curSelectWoodId;
        //特效物体
        private UISfxObj _m_sfxObj;
        //巨山系统组件
        private ActivityMountainComponent _m_mountainComp;
        #endregion

        #region 构造
        public GUIWndMountainMakeTotem(string _monoAssetPath, string _monoObjName, Transform _parent)
            : base(_monoAssetPath, _monoObjName, _parent)
        {
        }
        #endregion

        #region 生命周期函数
        // override函数写在protected之后
        protected override void _onShowWndMG()
        {
            // Registered on every show and removed in _onHideWnd, so a hidden window gets no totem
            // messages and the handler is not added twice.
            ALMsgSys.RegisterMsg(HotfixMsgType.Mountain_Get_Totem, _onGetTotem);
            _m_mountainComp = ModelUtil.mountainComponent;
            // Cleared so a selection from an earlier show is not kept if initWoodId matches no
            // tab.
            _m_curSelectWoodId = -1;
            _selectTab(initWoodId);
        }

        protected override void _onHideWnd()
        {
            ALMsgSys.UnregisterMsg(HotfixMsgType.Mountain_Get_Totem, _onGetTotem);
            if (_m_sfxObj != null)
            {
                _m_sfxObj.discard();
            }
            _m_sfxObj = null;
        }

        /// <summary>
        /// Resets each tab window but keeps the list, unlike _onDiscard, which also clears it.
        /// </summary>
        protected override void _onReset()
        {
            if (null != _m_lTabWndList)
            {
                GUIWndMountainMakeTotemTab tab = null;
                for (int i = 0; i < _m_lTabWndList.Count; ++i)
                {
                    tab = _m_lTabWndList[i];
                    if (null != tab)
                    {
                        tab.resetWnd();
                    }
                }
            }
        }

        protected override void _onDiscard()
        {
            if (null != _m_lTabWndList)
            {
                GUIWndMountainMakeTotemTab tab = null;
                for (int i = 0; i < _m_lTabWndList.Count; ++i)
                {
                    tab = _m_lTabWndList[i];
                    if (null != tab)
                    {
                        tab.discard();
                    }
                }
                _m_lTabWndList.Clear();
                _m_lTabWndList = null;
            }
            if (_m_sfxObj != null)
            {
                _m_sfxObj.discard();
            }
            _m_sfxObj = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            // These values from the bound window overwrite whatever the inspector fields held.
            btnBuild = wnd.GetSingleProperty("btnBuild") as GameObject;
            txtTotemName = wnd.GetSingleProperty("txtTotemName") as TextEx;
            txtTotemValue = wnd.GetSingleProperty("txtTotemValue") as TextEx;
            sfxParent = wnd.GetSingleProperty("sfxParent") as GameObject;
            togList = (GGUIMonoCommonTab[])wnd.GetMultipleProperty("togList", typeof(GGUIMonoCommonTab));
            woodGoList = (GameObject[])wnd.GetMultipleProperty("woodGoList", typeof(GameObject));
            woodId1 = wnd.GetSingleIntProperty("woodId1");
            woodId2 = wnd.GetSingleIntProperty("woodId2");
            woodId3 = wnd.GetSingleIntProperty("woodId3");
            initWoodId = wnd.GetSingleIntProperty("initWoodId");

            MGUtil.combineBtnClick(this.btnBuild, this._onClickBuild, false);
            List<int> woodProList = new List<int>() { this.woodId1, this.woodId2, this.woodId3 };
            // Three wood ids must match the toggle count; on a mismatch the error is logged and no
            // tab list is built.
            if (woodProList.Count != togList.Length)
            {
                Debug.LogError("GUIWndMountainMakeTotem页签长度不一致");
                return;
            }
            _m_lTabWndList = new List<GUIWndMountainMakeTotemTab>();
            if (null != this.togList)
            {
                GGUIMountainMakeTotemWoodTabMono veteIndexTabMono = null;
                GUIWndMountainMakeTotemTab veteIndexTabWnd = null;
                for (int i = 0; i < this.togList.Length; ++i)
                {
                    // For example, at i = 1 the pair is (woodId2, togList[1]), and the tab gets
                    // index 1.
                    veteIndexTabMono = new GGUIMountainMakeTotemWoodTabMono(woodProList[i], this.togList[i]);
                    if (null == veteIndexTabMono || null == veteIndexTabMono.monoTab)
                    {
                        continue;
                    }
                    // The index is kept so _onTabSelect can switch the matching entry of
                    // woodGoList.
                    veteIndexTabWnd = new GUIWndMountainMakeTotemTab(veteIndexTabMono.monoTab, veteIndexTabMono.woodId, i);
                    // Every tab starts unselected; the first selection comes from _selectTab on
                    // show.
                    veteIndexTabWnd.setSelected(false);
                    veteIndexTabWnd.onClickButton += this._onTabSelect;
                    _m_lTabWndList.Add(veteIndexTabWnd);
                }
            }
        }
        #endregion

        #region 业务
        //选择页签
        private void _selectTab(long _m_woodId)
        {
            GUIWndMountainMakeTotemTab tab = null;
            for (int i = 0; i < _m_lTabWndList.Count; ++i)
            {
                tab = _m_lTabWndList[i];
                if (null != tab && null != tab.wnd)
                {
                    if (tab.WoodIdype == _m_woodId)
                    {
                        _onTabSelect(tab);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The previous tab is deselected before the new one is marked, so at most one tab shows as
        /// selected; picking the current tab again turns it off and back on.
        /// </summary>
        private void _onTabSelect(GUIWndMountainMakeTotemTab _tabItemWnd)
        {
            if (null == _tabItemWnd)
            {
                return;
            }
            if (null != _m_wSelectTabWnd)
            {
                _m_wSelectTabWnd.setSelected(false);
            }
            _m_wSelectTabWnd = _tabItemWnd;
            if (null != _m_wSelectTabWnd)
            {
                _m_wSelectTabWnd.setSelected(true);
                // The id is stored before the ref lookups, so build uses the new wood even when a
                // lookup fails and the labels keep their old text.
                _m_curSelectWoodId = _tabItemWnd.WoodIdype;

                //刷新数据
                MountWoodRefObj woodRef = HotfixRefdataCoreMgr.instance.mountWoodCore.getRef(_m_curSelectWoodId);
                if(woodRef == null)
                {
                    return;
                }

                MountTotemRefObj totemRef = HotfixRefdataCoreMgr.instance.mountTotemCore.getRef(woodRef.totem_id);
                if(totemRef == null)
                {
                    return;
                }

                // The totem's score is formatted into the localized score string.
                ALUGUICommon.setLabelTxt(txtTotemValue, WCGSingleton<TextTranslate>.instance.getLanguage("#1_arena_rank_score_{0}", totemRef.score));
                ALUGUICommon.setLabelTxt(txtTotemName, WCGSingleton<TextTranslate>.instance.getLanguage(NPGCommon.getItemName(CommonEnum.EItemType.MG, totemRef.id)));

                //显示切换
                if (woodGoList != null)
                {
                    // Only the object whose position equals the tab index stays active; e.g. with
                    // index 2, objects 0 and 1 are hidden and 2 is shown.
                    for (int i = 0; i < woodGoList.Length; i++)
                    {
                        ALUGUICommon.setGameObjEnable(woodGoList[i], i == _m_wSelectTabWnd.Index);
                    }
                }

            }
        }

        //点击 制作
        private void _onClickBuild(GameObject _go)
        {
            // The component is fetched again here instead of relying on the one cached at show
            // time.
            _m_mountainComp = ModelUtil.mountainComponent;
            MountWoodRefObj woodRef = HotfixRefdataCoreMgr.instance.mountWoodCore.getRef(_m_curSelectWoodId);
            if (woodRef == null)
            {
                return;
            }
            // The produced item is the wood's totem_id, with type MG; its count is not set here.
            CommonCostItem totemItem = new CommonCostItem();
            totemItem.item.itemType = CommonEnum.EItemType.MG;
            totemItem.item.itemId = woodRef.totem_id;

            CommonCostItem woodItem = new CommonCostItem();
            woodItem.item.itemType = CommonEnum.EItemType.MG;
            woodItem.item.itemId = _m_curSelectWoodId;
            // The cost is merge_count units of the selected wood.
            woodItem.count = woodRef.merge_count;

            MountainMakeTotemInfo makTotemInfo = new MountainMakeTotemInfo(totemItem, woodItem);
            if(makTotemInfo == null)
            {
                return;
            }
            // When the wood is short, the buy window is queued instead of sending anything.
            if (!NPGCommon.isItemEnough(makTotemInfo.CostInfo))
            {
                //道具不足 
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(
                    "gui/act/mountain.unity3d",
                    "win_mountain_buy",
                    EALUIWndLayer.GlobalNormal));
                return;
            }

            // If the most that can be made is below common_batch_buy_limit, one make is requested
            // directly; e.g. a limit of 5 and a max of 3 gives reqBatchDo(1). Otherwise a
            // batch-count window is queued.
            if (makTotemInfo.calcBatchBuyNumMax() < GRefdataCoreMgr.instance.general.common_batch_buy_limit)
            {
                makTotemInfo.reqBatchDo(1);
                return;
            }
            NPGUIQueueMgr.instance.AddNode(new GQueueAddNodeItemBatch(makTotemInfo, "#1_batch_make"));
        }

        //领取返回
        private void _onGetTotem(params object[] _args)
        {
            // _args[0] must be a Common_ItemInfo or null; the cast fails for any other type.
            Common_ItemInfo itemInfo = (Common_ItemInfo)_args[0];
            if (itemInfo == null)
            {
                return;
            }
            MountTotemRefObj totemRef = HotfixRefdataCoreMgr.instance.mountTotemCore.getRef(itemInfo.getSubId());
            if (totemRef == null)
            {
                return;
            }

            // For example, 2 totems with a per-totem score of 50 give 100.
            long score = itemInfo.getCount() * totemRef.score;
            string str = "";
            // The reward window receives, in order, the item, the total score and an empty string.
            List<object> objects = new List<object>();
            objects.Add(itemInfo);
            objects.Add(score);
            objects.Add(str);

            // Without sfxParent, neither the effect nor the reward window is shown.
            if (null != sfxParent)
            {
                // The reward window is queued from the effect's done callback, so it appears after
                // the effect.
                this._showSfxObj(totemRef.sfx_id, sfxParent.transform, () =>
                {
                    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/common.unity3d",
                    "win_get_activity_reward_score", EALUIWndLayer.GlobalNormal, objects));
                });
            }

        }

        /// <summary>
        /// 显示特效
        /// </summary>
        private void _showSfxObj(long _sfxId, Transform _sfxParent, Action _doneAction)
        {
            if (_m_sfxObj != null)
            {
                _m_sfxObj.discard();
            }
            _m_sfxObj = null;

            if (_sfxId > 0 && null != _sfxParent)
            {
                UISfxMgr.instance.playUISfx(_sfxId, _sfxParent, (UISfxObj _uiSfxObj) =>
                {
                    if (_uiSfxObj == null)
                    {
                        return;
                    }
                    // Kept so hide, discard or the next play can discard it; a null result leaves
                    // the field null.
                    this._m_sfxObj = _uiSfxObj;
                }, _doneAction);
            }
        }
        #endregion
    }

    /// <summary>
    /// One wood tab that knows its wood id and index, and forwards select clicks to the owning
    /// window.
    /// </summary>
    public class GUIWndMountainMakeTotemTab : _ATGGUIWndTabItem<GGUIMonoCommonTab>
    {
        #region 属性
        /// <summary>
        /// 木头id
        /// </summary>
        private long _m_woodId;

        /// <summary>
        /// Returns the wood id given at construction.
        /// </summary>
        public long WoodIdype
        {
            get
            {
                return _m_woodId;
            }
        }

        /// <summary>
        /// Position of this tab in the owner's toggle list, used to pick the wood object to show.
        /// </summary>
        private int _m_index;
        public int Index
        {
            get
            {
                return _m_index;
            }
        }

        /// <summary>
        /// 点击回调
        /// </summary>
        private Action<GUIWndMountainMakeTotemTab> _m_dClickButton;
        /// <summary>
        /// Single delegate; the owner adds _onTabSelect with +=, which reads, combines and writes
        /// it back.
        /// </summary>
        public Action<GUIWndMountainMakeTotemTab> onClickButton
        {
            get
            {
                return this._m_dClickButton;
            }
            set
            {
                this._m_dClickButton = value;
            }
        }
        #endregion

        #region 构造
        /// <summary>
        /// Fields are set before initWnd; the callback stays null until the owner attaches one.
        /// </summary>
        public GUIWndMountainMakeTotemTab(GGUIMonoCommonTab _wnd, long _woodId, int _index) : base(_wnd)
        {
            this._m_woodId = _woodId;
            this._m_index = _index;
            this._m_dClickButton = null;
            this.initWnd();
        }
        #endregion

        #region 重载函数
        protected override void _onDiscard()
        {
            base._onDiscard();
            // Cleared so the discarded tab no longer holds a reference to the owner's handler.
            this._m_dClickButton = null;
        }

        protected override void _onClickSelectButton(GameObject _go)
        {
            if (null != this._m_dClickButton)
            {
                // Passes this tab itself, which the owner uses to read WoodIdype and Index.
                this._m_dClickButton(this);
            }
        }
        #endregion
    }

    /// <summary>
    /// Builds a GUIWndMountainSacrifice from the given asset path, object name and layer.
    /// </summary>
    public class GUIWndMountainSacrifice_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndMountainSacrifice(_assetPath, _objName, _layer);
        }
    }
}
