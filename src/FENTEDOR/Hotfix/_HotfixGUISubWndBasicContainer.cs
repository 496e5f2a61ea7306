using FENTEDOR.CustomUI;
using System.Collections.Generic;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// A sub-window of rows: each row is a copy of the itemMono template under itemContainer, made by
    /// the derived container's _createItemWnd, then inited and shown. Discarding the container
    /// discards its rows.
    /// </summary>
    public abstract class _HotfixGUISubWndBasicContainer<T> : NPGGUISubWndCustom where T : NPGGUISubWndCustom
    {
        public GUIMonoSkin itemMono;
        public RectTransform itemContainer;

        private List<T> _m_lItemWndList = new List<T>();

        protected _HotfixGUISubWndBasicContainer(GUIMonoSkin _wnd) : base(_wnd)
        {
        }

        protected abstract T _createItemWnd(GUIMonoSkin _itemMono);

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            itemMono = this.wnd.GetSingleProperty("itemMono") as GUIMonoSkin;
            itemContainer = this.wnd.GetSingleProperty("itemContainer") as RectTransform;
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
            for (int i = 0; i < _m_lItemWndList.Count; i++)
            {
                if (_m_lItemWndList[i] != null)
                {
                    _m_lItemWndList[i].discard();
                }
            }
            _m_lItemWndList.Clear();
        }

        /// <summary>
        /// A new row from the template, last under the container, inited and shown; null without a
        /// template.
        /// </summary>
        public T addItemWnd()
        {
            if (itemMono == null)
            {
                return null;
            }

            T itemWnd = _createItemWnd(GameObject.Instantiate(itemMono));
            if (itemWnd == null)
            {
                return null;
            }

            itemWnd.rectTransform.SetParent(itemContainer);
            itemWnd.rectTransform.localPosition = Vector3.zero;
            itemWnd.rectTransform.localScale = Vector3.one;
            itemWnd.initWnd();
            itemWnd.showWnd();
            _m_lItemWndList.Add(itemWnd);
            return itemWnd;
        }
    }
}
