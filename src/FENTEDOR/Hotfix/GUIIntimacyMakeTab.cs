/*
 * Wraps a common tab widget as a selectable tab tied to one EJewelMakeTabType and passes clicks on
 * it to an assignable callback that receives the tab itself. The type is fixed at construction and
 * the callback starts null, so a caller sets onClickButton after creating the tab. Discarding the
 * tab clears the callback again.
 */
using System;
using UnityEngine;
using WCGCommon;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 亲密度活动制作界面页签
    /// </summary>
    public class GUIIntimacyMakeTab : _ATGGUIWndTabItem<GGUIMonoCommonTab>
    {
        #region Public成员

        /// <summary>
        /// 按钮响应委托
        /// </summary>
        public System.Action<GUIIntimacyMakeTab> onClickButton
        {
            get
            {
                return _m_dClickButton;
            }
            set
            {
                _m_dClickButton = value;
            }
        }

        /// <summary>
        /// 页签类型
        /// </summary>
        public EJewelMakeTabType tabType
        {
            get
            {
                return _m_eTabType;
            }
        }

        #endregion

        #region Private成员

        /// <summary>
        /// 页签类型
        /// </summary>
        private EJewelMakeTabType _m_eTabType;

        /// <summary>
        /// 点击页签按钮事件
        /// </summary>
        private System.Action<GUIIntimacyMakeTab> _m_dClickButton;

        #endregion

        #region 构造

        public GUIIntimacyMakeTab(GGUIMonoCommonTab _wnd, EJewelMakeTabType _tabType) : base(_wnd)
        {
            _m_eTabType = _tabType;

            _m_dClickButton = null;

            // initWnd runs only after the type and callback fields are assigned, so anything it
            // triggers already sees the final tab type.
            initWnd();
        }

        protected override void _onDiscard()
        {
            base._onDiscard();
            // With the callback cleared after discard, a later click on this tab no longer reaches
            // its former owner.
            _m_dClickButton = null;
        }

        #endregion

        #region 回调

        /// <summary>
        /// 点击页签按钮
        /// </summary>
        /// <param name="_go">页签按钮obj</param>
        protected override void _onClickSelectButton(GameObject _go)
        {
            if (_m_dClickButton != null)
            {
                _m_dClickButton(this);
            }
        }

        #endregion
    }
}
