/*
 * Extends the tip item with a player icon and a player name. Each lifecycle hook runs the base
 * version first and then forwards the same step to the icon window. setData fills in the base tip
 * before adding the player details.
 */
using UnityEngine;
using UnityEngine.UI;
using ALPackage;
using FENTEDOR.CustomUI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndShowTipWithPlayerItem : GUIWndShowTipItem
    {
        public GGUIMonoPlayerIcon playerMono;
        public TextEx txtPlayerName;
        private GGUIWndPlayerIcon _m_wPlayerIcon;

        public GUIWndShowTipWithPlayerItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            this.initWnd();
        }

        protected override void _onShowWnd()
        {
            base._onShowWnd();
        }

        protected override void _onHideWnd()
        {
            base._onHideWnd();
            if (null != _m_wPlayerIcon)
            {
                _m_wPlayerIcon.hideWnd();
            }
        }

        protected override void _onReset()
        {
            base._onReset();
            if (null != _m_wPlayerIcon)
            {
                _m_wPlayerIcon.resetWnd();
            }
        }

        protected override void _onDiscard()
        {
            base._onDiscard();
            if (null != _m_wPlayerIcon)
            {
                _m_wPlayerIcon.discard();
            }
            _m_wPlayerIcon = null;
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            playerMono = base.wnd.GetSingleProperty("playerMono") as GGUIMonoPlayerIcon;
            txtPlayerName = base.wnd.GetSingleProperty("txtPlayerName") as TextEx;
            // The icon wrapper exists only when the skin has the playerMono property, and each
            // later use checks it for null.
            if (null != playerMono)
            {
                _m_wPlayerIcon = new GGUIWndPlayerIcon(playerMono);
            }
        }

        public override void setData(int _index, ShowTipInfo _showInfo)
        {
            base.setData(_index, _showInfo);
            // With no player info the method stops after the base data, leaving the icon and the
            // name label as they were.
            if (null == _showInfo || null == _showInfo.playerInfo)
                return;
            Common.Common_PlayerBaseInfo _info = _showInfo.playerInfo;
            if (null != _m_wPlayerIcon)
            {
                _m_wPlayerIcon.showWnd();
                _m_wPlayerIcon.setPlayerInfo(_info.getIcon(), _info.getIconBak(), _info.getVipLvl(), _info.getCid(), true);
            }
            // The name label is set even when the icon window was never created.
            ALUGUICommon.setLabelTxt(txtPlayerName, _info.getName());
        }
    }
}
