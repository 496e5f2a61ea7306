/*
 * Wraps one chat test bubble skin. The constructor runs initWnd, after which _onWndInitDone reads
 * goItem, btnClick and height from the skin's named properties and binds the click. setInfo later
 * stores whether the message is the player's own, along with its TestChatContent, and the click
 * handler logs both.
 */
using UnityEngine;
using ALPackage; 
using FENTEDOR;

namespace FENTEDOR.Hotfix
{
    public class GUIWndChatTestItem : NPGGUISubWndCustom
    {
         public GameObject goItem = null;
         public GameObject btnClick = null;
         public float height = 0;

        private bool _m_bIsMyMsg = false;
        public bool isMyMsg
        {
            get { return _m_bIsMyMsg; }
        }

        TestChatContent _m_testContent = null;

        public GUIWndChatTestItem(FENTEDOR.CustomUI.GUIMonoSkin _wnd) : base(_wnd){initWnd();}	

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
              
         }

        /// <summary>
        /// The property names must match those set on the skin, and the as cast leaves a field null
        /// if the stored value is not a GameObject.
        /// </summary>
        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            goItem = wnd.GetSingleProperty("goItem") as GameObject;
            btnClick = wnd.GetSingleProperty("btnClick") as GameObject;
            height = wnd.GetSingleFloatProperty("height");

            MGUtil.combineBtnClick(btnClick,_onClickHeroInfo,false);
        }
        /// <summary>
        /// Reads _m_testContent.name, so setInfo must have run with non-null content before the
        /// button is clicked.
        /// </summary>
        private void _onClickHeroInfo(GameObject _go)
        {
           // 点击事件
            UnityEngine.Debug.LogError($"点击：{_m_bIsMyMsg}:" + _m_testContent.name);
        }
        public void setInfo(bool _isSelf, TestChatContent _content)
        {
            _m_testContent = _content; 
            _m_bIsMyMsg = _isSelf;

        }
    }
}
