/*
 * Sub-window for one tip entry showing an item icon, name and count. It can play two named
 * Animation clips that the skin supplies as string properties. Each play method force-plays its
 * clip and then runs the matching Action after the clip's length. Missing pieces make it return
 * silently, and in that case the callback never runs. setData stores an index and the tip data for
 * callers to read back. Discard releases the icon wrapper and drops both callbacks.
 */
using ALPackage;
using FENTEDOR;
using FENTEDOR.CustomUI;
using System;
using UnityEngine;
using UnityEngine.UI;
using WCG;

namespace FENTEDOR.Hotfix
{
    public class GUIWndShowTipItem : NPGGUISubWndCustom
    {
        public GameObject goItem;
        public Image itemIcon;
        public TextEx itemName;
        public TextEx txtNum;

        public Animation animation;
        /// <summary>
        /// Clip names read from the skin's string properties; either play method does nothing when
        /// its name is empty.
        /// </summary>
        public string notEnoughShowAnimation;
        public string hideAnimation;

        protected GuiWndSprite _m_wItemIcon;

        /// <summary>
        /// Index and tip data given to setData, exposed read-only through index and shoTipInfo.
        /// </summary>
        protected int _m_iIndex;
        protected ShowTipInfo _m_iShowTipInfo;

        /// <summary>
        /// Completion callbacks are read when the timer fires, not when it is set, so replacing
        /// them before then changes what runs; _onDiscard sets both to null.
        /// </summary>
        public Action onShowAnimationEnd;
        public Action onHideAnimationEnd;
        
        public GUIWndShowTipItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            initWnd();
        }

        public int index
        {
            get
            {
                return _m_iIndex;
            }
        }

        public ShowTipInfo shoTipInfo
        {
            get
            {
                return _m_iShowTipInfo;
            }
        }

        protected override void _onShowWnd()
        {

        }

        protected override void _onHideWnd()
        {
            if (_m_wItemIcon != null)
            {
                _m_wItemIcon.hideWnd();
            }
        }

        protected override void _onReset()
        {
            if (_m_wItemIcon != null)
            {
                _m_wItemIcon.discardTexture();
            }
        }

        protected override void _onDiscard()
        {
            if (_m_wItemIcon != null)
            {
                _m_wItemIcon.discard();
            }

            _m_wItemIcon = null;
            onShowAnimationEnd = null;
            onHideAnimationEnd = null;
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            goItem = wnd.GetSingleProperty("goItem") as GameObject;
            itemIcon = wnd.GetSingleProperty("itemIcon") as Image;
            itemName = wnd.GetSingleProperty("itemName") as TextEx;
            txtNum = wnd.GetSingleProperty("txtNum") as TextEx;
            animation = wnd.GetSingleProperty("animation") as Animation;
            notEnoughShowAnimation = wnd.GetSingleStringProperty("notEnoughShowAnimation");
            hideAnimation = wnd.GetSingleStringProperty("hideAnimation");

            if (itemIcon != null)
            {
                _m_wItemIcon = new GuiWndSprite(itemIcon);
            }
        }

        /// <summary>
        /// Index and data are stored even when _showInfo is null, but the icon and labels change
        /// only when both the data and the icon wrapper exist; otherwise they keep their previous
        /// content.
        /// </summary>
        public virtual void setData(int _index, ShowTipInfo _showInfo)
        {
            _m_iIndex = _index;
            _m_iShowTipInfo = _showInfo;

            if (_m_iShowTipInfo != null && _m_wItemIcon != null)
            {
                _m_wItemIcon.showWnd();
                _m_wItemIcon.setTexture(_m_iShowTipInfo.spriteIndex);

                ALUGUICommon.setLabelTxt(itemName, _m_iShowTipInfo.name);
                ALUGUICommon.setLabelTxt(txtNum, _m_iShowTipInfo.count);
            }
        }


        public void playShowAnimation()
        {
            // Returns without scheduling anything when the Animation, the clip name or the clip
            // state is missing, so onShowAnimationEnd never runs in those cases.
            if (animation == null || string.IsNullOrEmpty(notEnoughShowAnimation))
            {
                return;
            }

            AnimationState state = animation[notEnoughShowAnimation];
            if (state == null)
            {
                return;
            }

            // Rewinding to the start lets a repeated call replay the clip from its beginning.
            state.normalizedTime = 0;
            animation.ForcePlay(notEnoughShowAnimation, 0);

            // The callback is timed by the clip length handed to MGTask.doInUpdate.
            MGTask.doInUpdate(() =>
            {
                if (onShowAnimationEnd != null)
                {
                    onShowAnimationEnd();
                }

            }, state.length, false);
        }

        public void playHideAnimation()
        {
            if (animation == null || string.IsNullOrEmpty(hideAnimation))
            {
                return;
            }

            AnimationState state = animation[hideAnimation];
            if (state == null)
            {
                return;
            }
            // Unlike the show clip, the hide clip is not rewound before it plays.
            animation.ForcePlay(hideAnimation, 0);

            MGTask.doInUpdate(() =>
            {
                if (onHideAnimationEnd != null)
                {
                    onHideAnimationEnd();
                }

            }, state.length, false);
        }
    }
}
