/*
 * Shows one bag item row. setData stores a BagItem, and the refresh fills the embedded common item
 * view and the name and description labels, or hides the row when the player's bag reports none of
 * that item. The use button is bound on show and unbound on hide. Clicking it asks the player's
 * bag component to use one of the stored item. Reset and discard are passed on to the embedded
 * item view when it exists; hide passes on to it too.
 */
using UnityEngine;
using UnityEngine.UI;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class GGUIWndEnergyBagItem : NPGGUISubWndCustom
    {

        public GameObject goItem;
        public GGUIMonoCommonItem bagItemMono;
        public TextEx txtDes;
        public TextEx txtName;
        public GameObject btnUse;


        private BagItem _m_iBagItem;
        /// <summary>
        /// The owning list matches rows to bag items by this id. It returns 0 while setData has not
        /// yet stored an item.
        /// </summary>
        public long itemId
        {
            get {
                if (_m_iBagItem != null){
                    return _m_iBagItem.itemId;
                }
                return 0;
            }
        }
        private GGUIWndCommonItem _m_wBagItemWnd;

        public GGUIWndEnergyBagItem(CustomUI.GUIMonoSkin _wnd) : base(_wnd) {
            initWnd();
        }
        protected override void _onShowWnd() {
            MGUtil.combineBtnClick(btnUse,_onUseBtnClick,false);
        }
        protected override void _onHideWnd() {
            if (_m_wBagItemWnd != null) {
                _m_wBagItemWnd.hideWnd();
            }
            ALUGUICommon.uncombineBtnClick(btnUse,_onUseBtnClick);
        }
        protected override void _onReset() {
            if (_m_wBagItemWnd != null) {
                _m_wBagItemWnd.resetWnd();
            }
        }
        protected override void _onDiscard() {
            if (_m_wBagItemWnd != null) {
                _m_wBagItemWnd.discard();
            }
        }

        /// <summary>
        /// Fields are looked up by name from the skin. The embedded item view is built only when
        /// bagItemMono is found, so every later use checks it for null.
        /// </summary>
        protected override void _onWndInitDone() {
            base._onWndInitDone();

            goItem = wnd.GetSingleProperty("goItem") as GameObject;
            bagItemMono = wnd.GetSingleProperty("bagItemMono") as GGUIMonoCommonItem;
            txtDes = wnd.GetSingleProperty("txtDes") as TextEx;
            txtName = wnd.GetSingleProperty("txtName") as TextEx;
            btnUse = wnd.GetSingleProperty("btnUse") as GameObject;

            if (bagItemMono != null) {
                _m_wBagItemWnd = new GGUIWndCommonItem(bagItemMono);
            }
        }


        public void setData(BagItem _refObj) {
            _m_iBagItem = _refObj;

            _refreshWnd();
        }

        /*刷新界面*/
        private void _refreshWnd() {
            // Nothing is drawn until both the skin lookup and setData have supplied their part.
            if (_m_wBagItemWnd == null || _m_iBagItem == null) {
                return;
            }
            if (NPPlayer.instance.bagComp.GetItemCount(_m_iBagItem.itemId) > 0) {
                this._m_wBagItemWnd.showWnd();
                _m_wBagItemWnd.setItemInfo(_m_iBagItem.itemData, null);

                // Without a reference object the labels keep whatever text they already had, which
                // matters for rows reused from a cache.
                if (_m_iBagItem.itemRefObj!= null) {
                    ALUGUICommon.setLabelTxt(txtDes,_m_iBagItem.itemRefObj.transDesc);
                    ALUGUICommon.setLabelTxt(txtName,_m_iBagItem.itemRefObj.transName);
                }
            } else {
                // A zero count hides this whole row, not just the inner item view.
                this.hideWnd();
            }
        }

        private void _onUseBtnClick(GameObject _go) {
            // The row is not refreshed here. It changes only when setData is called again, which
            // the owning window does on bag sync messages.
            NPPlayer.instance.bagComp.useItemForPlayer(_m_iBagItem,1);

        }
    }
}
