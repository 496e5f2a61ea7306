/*
 * A hero-picking window for the mountain activity: it lists the player's heroes whose tribe has
 * been obtained, lets one be selected, shows that hero's name, tribe, title sprite and body
 * preview, and sends a request to dispatch the selected hero. _onWndInitDoneMG binds the widgets
 * and builds the item cache, title sprite and body window. Each show stores the currently
 * dispatched hero from the parameter and rebuilds the list, which selects the first item and so
 * fills the detail area. The dispatch reply arrives as a message that shows a tip and rolls the UI
 * queue back. A factory, a main window adding nothing beyond base initialisation, and a data class
 * with no members follow.
 */
using System.Collections.Generic;
using ALPackage;
using DG.Tweening;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.iOS;

namespace FENTEDOR.Hotfix
{
    public class GUIWndMountainHeroSelect : NPGGUIWndCustom
    {
        public TextEx txt_tribe_name;
        public TextEx txt_hero_name;
        public Image img_title;
        public GameObject go_cur;
        public GameObject btn_info;
        public GameObject btn_dispatch;

        public GUIMonoSkin prefab_hero;
        public RectTransform prefab_parent;

        public GGUIMonoCommonBodyTdShow monoTdShow;

        // cache list
        private GUIMountainHeroItemWndCache _m_cacheHeroItem;

        // 行为数据
        private HeroInfo _m_curDispatchHeroInfo;
        /// <summary>
        /// Set only in _onClickWnd; every button handler and detail refresh returns early while it
        /// is null.
        /// </summary>
        private HeroInfo _m_curSelectHeroInfo;

        // 标题
        private GuiWndSprite _m_heroTitleWnd;

        // 组件
        private ActivityMountainComponent _m_mountainComp;

        /// <summary>
        /// Items currently parented under prefab_parent; _refreshHeroList returns them to
        /// _m_cacheHeroItem before building new ones.
        /// </summary>
        private List<GUIWndMountainHeroItem> _m_listHeroWndItem = new List<GUIWndMountainHeroItem>();
        /// <summary>
        /// Created in _onWndInitDoneMG, so _onHideWndMG and _onDiscard, which call Clear on it,
        /// rely on initialisation having run first.
        /// </summary>
        private List<HeroInfo> _m_heroInfoList;

        /// <summary>
        /// Remembered only so the previous item can be deselected, keeping a single highlighted
        /// item.
        /// </summary>
        private GUIWndMountainHeroItem _m_lastSelectWnd;

        // 身体wnd
        private GGUIWndCommonBodyTdShow _m_wBodyAndBGWnd;

        public GUIWndMountainHeroSelect(string _monoAssetPath, string _monoObjName,
            EALUIWndLayer _layer = EALUIWndLayer.Basic) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            // Paired with the UnregisterMsg in _onHideWndMG, so the reply handler is live only
            // while the window is shown.
            ALMsgSys.RegisterMsg(EMsgID.EMsg_IMsgActivityMountainViewSetHeroRet, _onDispatchRet);

            // Must run before the refresh, because list items and the dispatch button compare
            // against the dispatched hero's id.
            _setParam(_customParam);

            _refreshWnd();
        }

        protected override void _onHideWndMG()
        {
            ALMsgSys.UnregisterMsg(EMsgID.EMsg_IMsgActivityMountainViewSetHeroRet, _onDispatchRet);

            for (int i = 0; i < _m_listHeroWndItem.Count; i++)
            {
                if (_m_listHeroWndItem != null)
                {
                    // The item's wnd is read before discard() so the game object can still be
                    // handed to HofixCommon.releaseGameObj afterwards.
                    var wnd = _m_listHeroWndItem[i].wnd;
                    
                    _m_listHeroWndItem[i].discard();
                    HofixCommon.releaseGameObj(wnd);
                }
            }

            if (_m_wBodyAndBGWnd != null)
            {
                _m_wBodyAndBGWnd.hideWnd();
            }

            _m_listHeroWndItem.Clear();
            _m_heroInfoList.Clear();
        }

        /// <summary>
        /// Reset frees the title texture and resets the body window but keeps both objects for the
        /// next show, while _onDiscard discards them and sets the fields to null.
        /// </summary>
        protected override void _onReset()
        {
            if (_m_heroTitleWnd != null)
            {
                _m_heroTitleWnd.discardTexture();
            }

            if (_m_wBodyAndBGWnd != null)
            {
                _m_wBodyAndBGWnd.resetWnd();
            }
        }

        protected override void _onDiscard()
        {
            if (_m_heroTitleWnd != null)
            {
                _m_heroTitleWnd.discard();
            }

            _m_heroTitleWnd = null;
            for (int i = 0; i < _m_listHeroWndItem.Count; i++)
            {
                _m_listHeroWndItem[i].discard();
            }

            _m_listHeroWndItem.Clear();

            if (_m_cacheHeroItem != null)
            {
                _m_cacheHeroItem.discard();
            }

            _m_cacheHeroItem = null;

            if (_m_wBodyAndBGWnd != null)
            {
                _m_wBodyAndBGWnd.discard();
            }

            _m_wBodyAndBGWnd = null;

            _m_heroInfoList.Clear();
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            // Widgets are looked up by property name; a missing name or a type mismatch leaves the
            // field null because of the as casts.
            txt_tribe_name = this.wnd.GetSingleProperty("txt_tribe_name") as TextEx;
            txt_hero_name = this.wnd.GetSingleProperty("txt_hero_name") as TextEx;
            img_title = this.wnd.GetSingleProperty("img_title") as Image;
            go_cur = this.wnd.GetSingleProperty("go_cur") as GameObject;
            btn_info = this.wnd.GetSingleProperty("btn_info") as GameObject;
            btn_dispatch = this.wnd.GetSingleProperty("btn_dispatch") as GameObject;
            prefab_hero = this.wnd.GetSingleProperty("prefab_hero") as GUIMonoSkin;
            prefab_parent = this.wnd.GetSingleProperty("prefab_parent") as RectTransform;
            monoTdShow = this.wnd.GetSingleProperty("monoTdShow") as GGUIMonoCommonBodyTdShow;
            _m_heroInfoList = new List<HeroInfo>();
            // The body window exists only when monoTdShow was found, which is why _showBody, hide,
            // reset and discard all null-check it.
            if (null != this.monoTdShow)
            {
                this._m_wBodyAndBGWnd = new GGUIWndCommonBodyTdShow(this.monoTdShow);
            }

            // The cache is built once per window and seeded from prefab_hero, so later shows reuse
            // pooled items.
            if (_m_cacheHeroItem == null)
            {
                _m_cacheHeroItem = new GUIMountainHeroItemWndCache(3, 100);
                _m_cacheHeroItem.init(prefab_hero);
            }

            _m_heroTitleWnd = new GuiWndSprite(img_title);

            MGUtil.combineBtnClick(btn_info, this._onClickHeroInfo);
            MGUtil.combineBtnClick(btn_dispatch, this._onClickHeroDispatch);
        }

        private void _setParam(object _customParam)
        {
            // A null or non-HeroInfo parameter means no dispatched hero: no item is marked
            // current, the dispatch button is shown and go_cur is hidden.
            HeroInfo heroInfo = _customParam as HeroInfo;
            this._m_curDispatchHeroInfo = heroInfo;
        }

        #region 刷新逻辑

        private void _refreshWnd()
        {
            _m_mountainComp = ModelUtil.mountainComponent;
            // If the activity component is not initialised, nothing is rebuilt and the previous
            // list and details stay on screen.
            if (!_m_mountainComp.isInited)
            {
                return;
            }

            this._refreshHeroList();
            // When the list has items, selecting the first one has already refreshed the details;
            // with no items this call returns if nothing was ever selected.
            this._refreshHeroShowInfo();
        }

        /**
         * 刷新英雄列表相关
         */
        private void _refreshHeroList()
        {
            for (int i = 0; i < _m_listHeroWndItem.Count; ++i)
            {
                _m_cacheHeroItem.pushBackCacheItem(_m_listHeroWndItem[i]);
            }

            _m_listHeroWndItem.Clear(); //清除

            var list = new List<HeroInfo>();
            _m_heroInfoList.Clear();
            // The player's full hero collection is copied and then filtered to heroes whose tribe
            // exists and has hasGot set.
            NPPlayer.instance.heroComp.addRangeToList(list);
            for (int i = 0; i < list.Count; i++)
            {
                if (null != list[i].getHeroTribe() && list[i].getHeroTribe().hasGot)
                {
                    _m_heroInfoList.Add(list[i]);
                }
            }

            HeroInfo heroInfo = null;
            for (int count = 0; count < _m_heroInfoList.Count; count++)
            {
                heroInfo = _m_heroInfoList[count];

                GUIWndMountainHeroItem item = _m_cacheHeroItem.popItem();
                _m_listHeroWndItem.Add(item);
                item.rectTransform.SetParent(prefab_parent);
                item.rectTransform.localPosition = Vector3.zero;
                item.rectTransform.localScale = Vector3.one;
                item.showWnd();

                item.setSelect(false);
                // The second argument is true only for the hero whose id matches the dispatched
                // hero, e.g. dispatched id 7 marks just the item for hero 7.
                item.setInfo(heroInfo, _m_curDispatchHeroInfo != null && heroInfo.id == _m_curDispatchHeroInfo.id);
                item.OnClickItem += _onClickWnd;
            }

            // Selecting the first item drives _onClickWnd, which sets the current hero and fills
            // the name, tribe, title, buttons and body.
            if (_m_listHeroWndItem.Count > 0)
            {
                _onClickWnd(_m_listHeroWndItem[0]);
            }
        }

        private void _refreshHeroShowInfo()
        {
            if (_m_mountainComp == null || !_m_mountainComp.isInited || _m_curSelectHeroInfo == null)
            {
                return;
            }

            // The title sprite is updated only when the hero has a titleRef.
            if (_m_heroTitleWnd != null && _m_curSelectHeroInfo.titleRef != null)
            {
                _m_heroTitleWnd.showWnd();
                _m_heroTitleWnd.setTexture(_m_curSelectHeroInfo.titleRef.spt_icon);
            }

            ALUGUICommon.setLabelTxt(this.txt_hero_name, _m_curSelectHeroInfo.heroName);
            TribeInfo tInfo = _m_curSelectHeroInfo.getHeroTribe();
            if (tInfo != null)
            {
                ALUGUICommon.setLabelTxt(this.txt_tribe_name, tInfo.tribeName);
            }

            // With dispatched id 7: selecting hero 7 hides the dispatch button and shows go_cur;
            // selecting hero 3 shows the button and hides go_cur.
            if (_m_curDispatchHeroInfo != null)
            {
                ALUGUICommon.setGameObjEnable(this.btn_dispatch, _m_curDispatchHeroInfo.id != _m_curSelectHeroInfo.id);
                ALUGUICommon.setGameObjEnable(this.go_cur, _m_curDispatchHeroInfo.id == _m_curSelectHeroInfo.id);
            }
            else
            {
                ALUGUICommon.setGameObjEnable(this.btn_dispatch, true);
                ALUGUICommon.setGameObjEnable(this.go_cur, false);
            }

            _showBody();
        }

        #endregion

        private void _onClickHeroInfo(GameObject _go)
        {
            if (_m_mountainComp == null || !_m_mountainComp.isInited || _m_curSelectHeroInfo == null)
            {
                return;
            }

            // Hero details open as a new node on the UI queue rather than inside this window.
            NPGUIQueueMgr.instance.AddNode(new GQueueMainNodeHeroInfo(_m_curSelectHeroInfo));
        }

        private void _onClickHeroDispatch(GameObject _go)
        {
            if (_m_mountainComp == null || !_m_mountainComp.isInited || _m_curSelectHeroInfo == null)
            {
                return;
            }

            // Only sends the request; the result comes back through the message registered in
            // _onShowWnd and is handled by _onDispatchRet.
            _m_mountainComp.ReqSetHero(_m_curSelectHeroInfo.id);
        }

        private void _onClickWnd(GUIWndMountainHeroItem _wnd)
        {
            if (_wnd == null)
            {
                return;
            }

            // The old item is deselected before the new one is stored, so only one item is shown
            // as selected.
            if (_m_lastSelectWnd != null)
            {
                _m_lastSelectWnd.setSelect(false);
            }

            _m_lastSelectWnd = _wnd;
            _m_curSelectHeroInfo = _m_lastSelectWnd.HeroInfo;
            _wnd.setSelect(true);

            _refreshHeroShowInfo();
        }

        private void _showBody()
        {
            // Without heroRef there is no body or background prefab to show, so the body window
            // keeps its previous content.
            if (_m_curSelectHeroInfo == null || _m_curSelectHeroInfo.heroRef == null)
            {
                return;
            }

            if (_m_wBodyAndBGWnd != null)
            {
                _m_wBodyAndBGWnd.showWnd(this._m_curSelectHeroInfo.heroRef.td_show, this._m_curSelectHeroInfo.heroRef.hero_info_bg_prefab);
            }
        }

        /// <summary>
        /// The message arguments are ignored: any reply shows the success tip and closes this
        /// window through an escape-style rollback.
        /// </summary>
        private void _onDispatchRet(object[] _args)
        {
            GUIAddSceneCenterTip.instance.showTextTranslate("#1_tribe_dispatch_hero_success");
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
        }
    }

    /// <summary>
    /// Builds the mountain main window for the custom window system, passing the asset path, object
    /// name and layer straight through.
    /// </summary>
    public class GUIWndMountainMain_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndMountainMain(_assetPath, _objName, _layer);
        }
    }

    public class GUIWndMountainMain : NPGGUIWndCustom
    {
        public GUIWndMountainMain(string _monoAssetPath, string _monoObjName,
            EALUIWndLayer _layer = EALUIWndLayer.Basic) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
        }

        protected override void _onHideWndMG()
        {
        }

        protected override void _onReset()
        {
        }

        protected override void _onDiscard()
        {
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
        }
    }

    /// <summary>
    /// Holds no data or behaviour.
    /// </summary>
    public class MountainViewData
    {
    }
}
