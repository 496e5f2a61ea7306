/*
 * Displays one horse row with the name, icon and gain count from a TameHorseHorseBatchInfo. The
 * constructor runs initWnd, and its completion hook looks up the three child widgets by property
 * name and wraps the icon image in a GuiWndSprite. setShowData then fills those widgets, and
 * discard releases the sprite wrapper.
 */
using ALPackage;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndHorseItem : NPGGUISubWndCustom
    {
        public TextEx txtHorseName;
        public Image imgHorseIcon;
        public TextEx txtGainCount;

        private TameHorseHorseBatchInfo _m_ifBatchHorse;
        private GuiWndSprite _m_wHorseIcon;

        public GUIWndHorseItem(GUIMonoSkin _wnd) : base(_wnd)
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
            if (_m_wHorseIcon != null)
            {
                _m_wHorseIcon.discard();
            }
            _m_wHorseIcon = null;
        }
        protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            txtHorseName = this.wnd.GetSingleProperty("txtHorseName") as TextEx;
            imgHorseIcon = this.wnd.GetSingleProperty("imgHorseIcon") as Image;
            txtGainCount = this.wnd.GetSingleProperty("txtGainCount") as TextEx;

            if (imgHorseIcon != null)
            {
                _m_wHorseIcon = new GuiWndSprite(imgHorseIcon);
            }
        }

        public void setShowData(TameHorseHorseBatchInfo _batchInfo)
        {
            _m_ifBatchHorse = _batchInfo;
            // The batch is stored even when it is rejected here. A null batch, or one without
            // baseRef, leaves the text and icon the row showed before, which matters for rows
            // popped again from GUIHorseItemWndCache.
            if (_m_ifBatchHorse == null 
                ||_m_ifBatchHorse.baseRef == null)
            {
                return;
            }

            this.txtHorseName.setLabelTxt(WCGSingleton<TextTranslate>.instance.getLanguage(_m_ifBatchHorse.baseRef.name));
            this.txtGainCount.setLabelTxt(_m_ifBatchHorse.count);

            if (_m_wHorseIcon != null)
            {
                // The icon is skipped when the skin has no imgHorseIcon, because _onWndInitDone
                // only creates the sprite wrapper when that image exists.
                _m_wHorseIcon.setTexture(_m_ifBatchHorse.baseRef.icon);
            }

        }
    }
}
