/*
 * Binds one player's base info to a clickable row and shows the name, power, avatar, alliance flag
 * and alliance name. When the window initialises, it looks up its widgets from the skin by
 * property name, wraps the avatar and the flag image in their own sub-windows and hooks the
 * button. setItemInfo stores the info and redraws the row, and showing the window redraws it again
 * from the stored info. Reset resets the avatar and drops the flag texture, while discard tears
 * down both sub-windows and clears the click callback.
 */
using System;
using FENTEDOR.CustomUI;
using ALPackage;
using Hotfix.HotfixCommon;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndCommonPlayerItem : NPGGUISubWndCustom
    {
        public GameObject goItem;
        public GGUIMonoPlayerIcon monoPlayerIcon;
        public TextEx name;
        public TextEx allianceName;
        public TextEx power;
        public Image imgAllianceFlag;
        public GameObject btnClick;
        public GameObject goNotAllianceShow;

        /// <summary>
        /// Called with this row when the button is clicked; it is cleared both in _onWndInitDone
        /// and in _onDiscard.
        /// </summary>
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

        private GGUIWndPlayerIcon _m_wFriendIcon;

        private Puzzle_PlayerBaseInfo _m_playerInfo;
        public Puzzle_PlayerBaseInfo playerInfo
        {
            get
            {
                return this._m_playerInfo;
            }
        }
        /// <summary>
        /// Returns 0 until setItemInfo has stored a player, so callers can compare ids without a
        /// null check.
        /// </summary>
        public long cid
        {
            get
            {
                return (this._m_playerInfo == null) ? 0L : this._m_playerInfo.getCid();
            }
        }
        /// <summary>
        /// Flag sprite wrapper, created only when the skin provides imgAllianceFlag; every use of
        /// it is null-checked.
        /// </summary>
        private GuiWndSprite _m_wIconWnd;
        public GUIWndCommonPlayerItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            this.initWnd();
        }
        protected override void _onShowWnd()
        {
            this._refresh();
        }
        protected override void _onHideWnd()
        {
        }
        /// <summary>
        /// The stored player info is kept, so showing the row again redraws the same player unless
        /// setItemInfo is called with another.
        /// </summary>
        protected override void _onReset()
        {
            if (this._m_wFriendIcon != null)
            {
                this._m_wFriendIcon.resetWnd();
            }
            if (this._m_wIconWnd != null)
            {
                (this._m_wIconWnd as _ANPGGuiWndBasicSprite).discardTexture();
            }
        }
        protected override void _onDiscard()
        {
            if (this._m_wFriendIcon != null)
            {
                this._m_wFriendIcon.discard();
            }
            this._m_wFriendIcon = null;

            if (_m_wIconWnd != null)
            {
                _m_wIconWnd.discard();
            }
            this._m_onClickItem = null;
        }
        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            // Each widget is looked up by name; a missing entry leaves its field null, and the
            // avatar and flag wrappers below are built only when their widget exists.
            this.goItem = base.wnd.GetSingleProperty("goItem") as GameObject;
            this.monoPlayerIcon = (base.wnd.GetSingleProperty("monoPlayerIcon") as GGUIMonoPlayerIcon);
            this.name = (base.wnd.GetSingleProperty("name") as TextEx);
            this.allianceName = (base.wnd.GetSingleProperty("allianceName") as TextEx);
            this.power = (base.wnd.GetSingleProperty("power") as TextEx);
            this.imgAllianceFlag = (base.wnd.GetSingleProperty("imgAllianceFlag") as Image);
            this.btnClick = (base.wnd.GetSingleProperty("btnClick") as GameObject);
            this.goNotAllianceShow = (base.wnd.GetSingleProperty("goNotAllianceShow") as GameObject);

            if (this.monoPlayerIcon != null)
            {
                this._m_wFriendIcon = new GGUIWndPlayerIcon(this.monoPlayerIcon);
            }

            if (null != imgAllianceFlag)
            {
                _m_wIconWnd = new GuiWndSprite(imgAllianceFlag);
            }

            _m_onClickItem = null;

            // Button clicks go to _onClickSelect, which forwards them to OnClickItem.
            MGUtil.combineBtnClick(btnClick, _onClickSelect);
        }

        /// <summary>
        /// A null argument is ignored, so the row keeps the player it was already showing.
        /// </summary>
        public void setItemInfo(Puzzle_PlayerBaseInfo _playerBaseInfo)
        {
            if (_playerBaseInfo == null)
            {
                return;
            }
            this._m_playerInfo = _playerBaseInfo;

            this._refresh();
        }

        /// <summary>
        /// Does nothing until a player has been stored; runs both from _onShowWnd and from
        /// setItemInfo.
        /// </summary>
        private void _refresh()
        {
            if (_m_playerInfo == null)
            {
                return;
            }
            if (this._m_wFriendIcon != null)
            {
                this._m_wFriendIcon.showWnd();
                this._m_wFriendIcon.setPlayerInfo(_m_playerInfo.getIcon(), _m_playerInfo.getIconBak(), (long)_m_playerInfo.getVipLvl(), _m_playerInfo.getCid(), true);
            }
            ALUGUICommon.setLabelTxt(name, _m_playerInfo.getName());
            ALUGUICommon.setLabelTxt(power, _m_playerInfo.getNationPower().ToLargeString());

            // A flag id that resolves in the alliance flag ref data counts as having an alliance;
            // for example, an id with no entry hides the flag, blanks allianceName and turns
            // goNotAllianceShow on.
            AllianceFlagRefObj allianceFlagRefObj = GRefdataCoreMgr.instance.allianceFlagRefCore.getRef(_m_playerInfo.getAllianceFlag());
            if (allianceFlagRefObj != null)
            {
                if (_m_wIconWnd != null)
                {
                    _m_wIconWnd.setTexture(allianceFlagRefObj.icon);
                    _m_wIconWnd.showWnd();
                }
                // allianceName shows the alliance name here and is cleared when there is no
                // alliance.
                ALUGUICommon.setLabelTxt(allianceName, _m_playerInfo.getAllianceName());
                ALUGUICommon.setGameObjEnable(goNotAllianceShow, false);
            }
            else
            {
                if (_m_wIconWnd != null)
                {
                    _m_wIconWnd.hideWnd();
                }
                ALUGUICommon.setLabelTxt(allianceName, string.Empty);
                ALUGUICommon.setGameObjEnable(goNotAllianceShow, true);
            }
        }

        /// <summary>
        /// The clicked GameObject is not used; the row itself is passed to the callback.
        /// </summary>
        private void _onClickSelect(GameObject _go)
        {
            if (_m_onClickItem != null)
            {
                _m_onClickItem(this);
            }
        }
    }
}
