/*
 * Fills a container with player rows taken from a pool built on prefabItem and relays a click on
 * any row to a single OnClickItem callback. setShowData first returns every current row to the
 * pool, then pops one row per entry, parents it under transContainer, rewires its click handler,
 * shows it and fills it. The list and the pool are created in _onWndInitDone, which the
 * constructor triggers through initWnd, so they exist before any call to setShowData.
 */
using System;
using System.Collections.Generic;
using FENTEDOR.CustomUI;
using UnityEngine;
using Hotfix.HotfixCommon;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndCommonPlayerItemContainer : NPGGUISubWndCustom
    {
        public GUIMonoSkin prefabItem;
        public RectTransform transContainer;

        private GUICommonPlayerItemCache _m_wItemCache;
        private List<GUIWndCommonPlayerItem> _m_listItem;

        private Action<GUIWndCommonPlayerItem> _m_onClickItem;
        public Action<GUIWndCommonPlayerItem> OnClickItem
        {
            get
            {
                return _m_onClickItem;
            }
            set
            {
                _m_onClickItem = value;
            }
        }

        public GUIWndCommonPlayerItemContainer(GUIMonoSkin _wnd) : base(_wnd)
        {
            this.initWnd();
        }
        protected override void _onShowWnd()
        {
        }
        protected override void _onHideWnd()
        {
        }
        protected override void _onReset()
        {
        }
        protected override void _onDiscard()
        {
            if (_m_wItemCache != null)
            {
                _m_wItemCache.discard();
            }
            _m_wItemCache = null;

            _m_onClickItem = null;
        }
        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            prefabItem = (base.wnd.GetSingleProperty("prefabItem") as GUIMonoSkin);
            transContainer = (base.wnd.GetSingleProperty("transContainer") as RectTransform);

            _m_listItem = new List<GUIWndCommonPlayerItem>();

            _m_wItemCache = new GUICommonPlayerItemCache(5, 100);
            // Without prefabItem the pool is created but never given a template.
            if (prefabItem != null)
            {
                _m_wItemCache.init(prefabItem);
            }
            _m_onClickItem = null;
        }

        public void setShowData(List<Puzzle_PlayerBaseInfo> _showList)
        {
            // Every row from the previous call goes back to the pool before the list is cleared,
            // so no row is both pooled and listed.
            for (int i = _m_listItem.Count - 1; i >= 0; i--)
            {
                _m_wItemCache.pushBackCacheItem(_m_listItem[i]);
            }
            _m_listItem.Clear();

            Puzzle_PlayerBaseInfo showData = null;

            // An empty list leaves the container empty; the list must not be null, because Count
            // is read directly.
            for (int i = 0; i < _showList.Count; i++)
            {
                showData = _showList[i];
                GUIWndCommonPlayerItem newItem = _m_wItemCache.popItem();
                _m_listItem.Add(newItem);

                newItem.rectTransform.SetParent(transContainer);
                // Position and scale are reset after reparenting, so a reused row does not keep
                // the offset it had before.
                newItem.rectTransform.localPosition = Vector3.zero;
                newItem.rectTransform.localScale = Vector3.one;

                //코드로 동적으로 이벤트 등록시 이전에 등록된 이벤트가 있으면 제거하고 등록하기
                newItem.OnClickItem = null;
                newItem.OnClickItem += _onClickWnd;

                // showWnd redraws whatever info the pooled row last held, and setItemInfo then
                // redraws it with this entry.
                newItem.showWnd();
                newItem.setItemInfo(showData);
            }
        }

        private void _onClickWnd(GUIWndCommonPlayerItem _wnd)
        {
            if (_m_onClickItem != null)
            {
                _m_onClickItem(_wnd);
            }
        }
    }
}
