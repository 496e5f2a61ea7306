/*
 * Row view for one bag entry in the arrow shop bag list. setData stores the entry and redraws the
 * item icon, translated name and description. When the player holds none of that item id, the row
 * hides itself instead. The use button spends one unit of the stored entry through the player's
 * bag component. itemId lets the owning list match rows to entries.
 */
using ALPackage;
using FENTEDOR;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;
using WCG;

namespace FENTEDOR.Hotfix
{
    public class GUIWndShopBagItem : NPGGUISubWndCustom
    {
        public GameObject goItem;
        public GGUIMonoCommonItem bagItemMono;
        public TextEx txtDes;
        public TextEx txtName;
        public GameObject btnUse;

        private BagItem _m_iBagItem;
        private GGUIWndCommonItem _m_wBagItemWnd;
        public GUIWndShopBagItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            initWnd();
        }

        /// <summary>
        /// Item id of the stored entry, or 0 before setData; the bag list uses it to match rows to
        /// bag entries.
        /// </summary>
        public long itemId
        {
            get
            {
                if(_m_iBagItem != null)
                {
                    return _m_iBagItem.itemId;
                }
                return 0;
            }
        }

        /// <summary>
        /// The click is bound on show and unbound in _onHideWnd, so it is only wired while the row
        /// is visible.
        /// </summary>
        protected override void _onShowWnd()
        {
            MGUtil.combineBtnClick(btnUse, _onUseBtnClick);
        }

        protected override void _onHideWnd()
        {
            if (_m_wBagItemWnd != null)
            {
                _m_wBagItemWnd.hideWnd();
            }

            ALUGUICommon.uncombineBtnClick(btnUse, _onUseBtnClick);

        }

        protected override void _onReset()
        {
            if (_m_wBagItemWnd != null)
            {
                _m_wBagItemWnd.resetWnd();
            }
        }

        protected override void _onDiscard()
        {
            if (_m_wBagItemWnd != null)
            {
                _m_wBagItemWnd.discard();
            }
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            goItem = wnd.GetSingleProperty("goItem") as GameObject;
            bagItemMono = wnd.GetSingleProperty("bagItemMono") as GGUIMonoCommonItem;
            txtDes = wnd.GetSingleProperty("txtDes") as TextEx;
            txtName = wnd.GetSingleProperty("txtName") as TextEx;
            btnUse = wnd.GetSingleProperty("btnUse") as GameObject;



            if (bagItemMono != null)
            {
                _m_wBagItemWnd = new GGUIWndCommonItem(bagItemMono);
            }
        }

        public void setData(BagItem _refObj)
        {
            _m_iBagItem = _refObj;
            _refreshWnd();
        }

        private void _refreshWnd()
        {
            if (_m_wBagItemWnd == null || _m_iBagItem == null)
            {
                return;
            }

            // Draws the row only when the player's bag holds at least one of this item id;
            // otherwise the whole row hides itself while still holding the entry.
            if (NPPlayer.instance.bagComp.GetItemCount(_m_iBagItem.itemId) > 0)
            {
                _m_wBagItemWnd.showWnd();
                _m_wBagItemWnd.setItemInfo(_m_iBagItem.itemData);
                // Name and description keep their previous text when the entry has no ref object.
                if (_m_iBagItem.itemRefObj != null)
                {
                    ALUGUICommon.setLabelTxt(txtDes, _m_iBagItem.itemRefObj.transDesc);
                    ALUGUICommon.setLabelTxt(txtName, _m_iBagItem.itemRefObj.transName);
                }
            }
            else
            {
                hideWnd();
            }
        }

        private void _onUseBtnClick(GameObject _go)
        {
            // Uses one unit of the stored entry through the player's bag component, with no
            // completion callback.
            NPPlayer.instance.bagComp.useItemForPlayer(_m_iBagItem, 1, null);
        }
    }
}
