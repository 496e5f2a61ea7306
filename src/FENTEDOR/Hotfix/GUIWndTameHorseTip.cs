/*
 * Shows a tip window on the tip layer for a tapped horse. _onWndInitDoneMG looks up the tip root,
 * the name text and the icon image among the window's properties, and wraps the image in a
 * GuiWndSprite. Each _onShowWnd then writes the horse's translated name and icon and moves the
 * root to the touch point. _onDiscard releases the sprite wrapper, while hiding and reset leave
 * everything as it is.
 */
using ALPackage;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Tooltip of a horse on the field: its name and icon, at the point that was touched.
    /// The param is object[]{TameHorseHorseRefObj, TouchInfo} (TameHorseClickInputDealer).
    /// </summary>
    public class GUIWndTameHorseTip : NPGGUIWndCustom
    {
        #region prop

        public RectTransform tipRoot;
        public TextEx txtHorseName;
        public Image imgHorseIcon;

        #endregion

        private GuiWndSprite _m_wHorseIcon;

        public GUIWndTameHorseTip(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.WND_LAYER_TIP) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        #region life cycle

        protected override void _onShowWnd(object _customParam)
        {
            object[] tmpParams = _customParam as object[];
            // A param that is not an object array of at least two items returns early, so the tip
            // keeps whatever it showed last.
            if (tmpParams == null || tmpParams.Length < 2)
            {
                return;
            }

            // If an element has the wrong type, its as-cast gives null and only that part of the
            // tip is skipped.
            TameHorseHorseRefObj tmpHorseRef = tmpParams[0] as TameHorseHorseRefObj;
            TouchInfo tmpTouchInfo = tmpParams[1] as TouchInfo;

            if (tmpHorseRef != null)
            {
                // The name is a language key.
                ALUGUICommon.setLabelTxt(txtHorseName, TextTranslate.instance.getLanguage(tmpHorseRef.name));
                // The wrapper exists only when the skin provided imgHorseIcon, so otherwise the
                // icon step is skipped.
                if (_m_wHorseIcon != null)
                {
                    _m_wHorseIcon.setTexture(tmpHorseRef.icon);
                }
            }

            // The tip stands at the touch point (screen pixels, as the UI's positions are).
            if (tmpTouchInfo != null && tipRoot != null)
            {
                tipRoot.position = new Vector3(tmpTouchInfo.curPos.x, tmpTouchInfo.curPos.y, 0);
            }
        }

        protected override void _onHideWndMG()
        {
        }

        protected override void _onReset()
        {
        }

        protected override void _onDiscard()
        {
            if (_m_wHorseIcon != null)
            {
                _m_wHorseIcon.discard();
            }
            // Clearing the field means a second discard finds null and does not release the
            // wrapper again.
            _m_wHorseIcon = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            tipRoot = wnd.GetSingleProperty("tipRoot") as RectTransform;
            txtHorseName = wnd.GetSingleProperty("txtHorseName") as TextEx;
            imgHorseIcon = wnd.GetSingleProperty("imgHorseIcon") as Image;

            if (imgHorseIcon != null)
            {
                _m_wHorseIcon = new GuiWndSprite(imgHorseIcon);
            }
        }

        #endregion
    }
}
