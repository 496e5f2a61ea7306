/*
 * Wraps one hero entry in a list. Init binds the icon image, the selection and dispatch markers
 * and the select button from skin properties, then wraps the icon in a sprite helper. setInfo
 * stores the hero and shows its head icon and dispatch marker, and setSelect toggles the selection
 * marker. A button click passes the item to the OnClickItem callback set by the owner. Reset drops
 * only the loaded icon texture so the item can be reused, while discard releases the sprite helper
 * and the callback.
 */
using System;
using ALPackage;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndMountainHeroItem : NPGGUISubWndCustom
    {
        public Image img_hero_icon;
        public GameObject go_cur_select;
        public GameObject go_cur_dispatch;
        public GameObject btn_select;
        
        private HeroInfo _m_heroInfo;
        private GuiWndSprite _m_heroIconWnd;

        private Action<GUIWndMountainHeroItem> _m_onClickItem;
        
        public HeroInfo HeroInfo
        {
            get
            {
                return _m_heroInfo;
            }
        }
        
        public Action<GUIWndMountainHeroItem> OnClickItem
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
        
        public GUIWndMountainHeroItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            initWnd();
        }

        protected override void _onShowWnd()
        {
        }

        protected override void _onHideWnd()
        {
        }

        protected override void _onReset()
        {
            if (_m_heroIconWnd != null)
            {
                _m_heroIconWnd.discardTexture();
            }
        }
        
        protected override void _onDiscard()
        {
            if (_m_heroIconWnd != null)
            {
                _m_heroIconWnd.discard();
            }

            _m_heroIconWnd = null;
            _m_onClickItem = null;
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            img_hero_icon = wnd.GetSingleProperty("img_hero_icon") as Image;
            go_cur_select = wnd.GetSingleProperty("go_cur_select") as GameObject;
            go_cur_dispatch = wnd.GetSingleProperty("go_cur_dispatch") as GameObject;
            btn_select = wnd.GetSingleProperty("btn_select") as GameObject;

            // Any callback is cleared when init completes, so the owner must assign OnClickItem
            // after construction.
            _m_onClickItem = null;
            
            MGUtil.combineBtnClick(btn_select, _onClickSelect);

            _m_heroIconWnd = new GuiWndSprite(img_hero_icon);
        }

        private void _onClickSelect(GameObject _go)
        {
            if (_m_onClickItem != null)
            {
                _m_onClickItem(this);
            }
        }
        
        public void setInfo(HeroInfo _heroInfo, bool _isDispatch)
        {
            // A null hero leaves the previous hero, icon and dispatch marker untouched.
            if (_heroInfo == null)
            {
                return;
            }
            
            _m_heroInfo = _heroInfo;
            
            // When the hero has no head icon, the previous texture stays in place.
            if (_m_heroIconWnd != null && null != _m_heroInfo.getHeadIcon())
            {
                _m_heroIconWnd.showWnd();
                _m_heroIconWnd.setTexture(_m_heroInfo.getHeadIcon());
            }
            
            ALUGUICommon.setGameObjEnable(go_cur_dispatch, _isDispatch);
        }

        public void setSelect(bool _idSelect)
        {
            ALUGUICommon.setGameObjEnable(go_cur_select, _idSelect);
        }
    }
}
