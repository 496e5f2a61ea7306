/*
 * Shows one required cost item (a CommonCostItem) through a common item widget, together with the
 * owned count from NPGCommon.getItemCount. setInfo stores the item and draws it. While the row is
 * shown, bag-add, bag-count and compose-cost messages redraw it, but only when the message's first
 * argument is a BagItem with the same item id.
 */
using CommonEnum;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndStoreRoomKeyItem : NPGGUISubWndCustom
    {
        public GameObject goItem;
        public GGUIMonoCommonItem commonItem;

        private GGUIWndCommonItem _m_wItemWnd;

        private CommonCostItem _m_commonCostItem;

        public GUIWndStoreRoomKeyItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            this.initWnd();
        }
        protected override void _onShowWnd()
        {
            // Registering here and unregistering in _onHideWnd limits message redraws to the time
            // the row is visible. setInfo still draws immediately, whether or not the row is
            // shown.
            WinMsg.RegisterMsg(WinMsgType.WMSG_WND_BAG_ADD_ITEM, _onUpdateBagItem);
            WinMsg.RegisterMsg(WinMsgType.WMSG_WND_BAG_UPDATE_CNT, _onUpdateBagItem);
            WinMsg.RegisterMsg(WinMsgType.WMSG_ON_COMPOSE_COST_SHOW, _onUpdateBagItem);
        }

        protected override void _onHideWnd()
        {
            WinMsg.UnregisterMsg(WinMsgType.WMSG_WND_BAG_ADD_ITEM, _onUpdateBagItem);
            WinMsg.UnregisterMsg(WinMsgType.WMSG_WND_BAG_UPDATE_CNT, _onUpdateBagItem);
            WinMsg.UnregisterMsg(WinMsgType.WMSG_ON_COMPOSE_COST_SHOW, _onUpdateBagItem);
        }
        protected override void _onReset()
        {
            if (_m_wItemWnd != null)
            {
                _m_wItemWnd.resetWnd();
            }
            // Clearing the stored item makes later bag messages return early until setInfo is
            // called again.
            _m_commonCostItem = null;
        }

        protected override void _onDiscard()
        {
            if (_m_wItemWnd != null)
            {
                _m_wItemWnd.discard();
            }
            _m_wItemWnd = null;
            _m_commonCostItem = null;
        }
        protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            goItem = this.wnd.GetSingleProperty("goItem") as GameObject;
            commonItem = this.wnd.GetSingleProperty("commonItem") as GGUIMonoCommonItem;

            if(null != commonItem)
            {
                this._m_wItemWnd = new GGUIWndCommonItem(commonItem);
            }
        }

        private void _onUpdateBagItem(params object[] _obj)
        {
            if(_obj == null || _obj.Length == 0)
            {
                return;
            }

            if(_m_commonCostItem == null || null == _m_commonCostItem.item)
            {
                return;
            }

            // The first argument is cast directly, so every registered message must carry a
            // BagItem first; any other type throws an InvalidCastException here.
            BagItem bitem = (BagItem)_obj[0];
            if(bitem == null)
            {
                return;
            }

            if(bitem.itemId != _m_commonCostItem.item.itemId)
            {
                return;
            }

            _refresh();
        }

        public void setInfo(CommonCostItem _commonCostItem)
        {
            if (_commonCostItem == null)
            {
                return;
            }

            this._m_commonCostItem = _commonCostItem;

            _refresh();
        }

        private void _refresh()
        {
            if(_m_commonCostItem == null 
                || null == _m_commonCostItem.item)
            {
                return;
            }

            if (_m_wItemWnd != null)
            {
                _m_wItemWnd.showWnd();
                // Item type, id and the current owned count are passed on every redraw, so the
                // count reflects the bag at the moment of the message.
                _m_wItemWnd.setItemInfo(_m_commonCostItem.item.itemType, _m_commonCostItem.item.itemId, NPGCommon.getItemCount(_m_commonCostItem.item), null);
            }
        }
    }
}
