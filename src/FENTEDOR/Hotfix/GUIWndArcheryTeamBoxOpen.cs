/*
 * Shows the contents of one common box in an item grid and reports back to the caller when the
 * view hides. The show argument list gives a box id and optionally an Action. The refresh looks up
 * the box, puts its single item into a reused list and hands that list to the grid. Hiding resets
 * the grid and then runs the stored callback. The next-stage button only closes the view through
 * the UI queue's Esc rollback, which in turn leads to the hide step.
 */
using ALPackage;
using FENTEDOR;
using FENTEDOR.CustomUI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Factory through which the custom window system builds this view from an asset path, object
    /// name and layer.
    /// </summary>
    public class GUIWndArcheryTeamBoxOpen_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndArcheryTeamBoxOpen(_assetPath, _objName, _layer);
        }
    }

    public class GUIWndArcheryTeamBoxOpen : NPGGUIWndCustom
    {
        public GGUIMonoCommonItemGrid monoItemContainer;
        public GameObject btnNextStage;

        private GGUIWndCommonItemGrid _m_wItemContainerWnd;

        /// <summary>
        /// Callback from the second show argument, run on every hide; it is not cleared afterwards,
        /// so a later show without a second argument keeps the previous one.
        /// </summary>
        private Action _m_aOnClickNextStageBtn;

        /// <summary>
        /// Box id from the first show argument; kept from the previous show when a later argument
        /// list is empty.
        /// </summary>
        private long _m_boxId;

        private List<CommonCostItem> _m_itemInfoList;
        public GUIWndArcheryTeamBoxOpen(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.TOP_NORMAL) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            if (_customParam == null)
            {
                return;
            }

            List<object> args = _customParam as List<object>;
            if(args == null)
            {
                return;
            }

            // Entries are unboxed with fixed types: the first must be a boxed long and the second
            // an Action, or the cast throws.
            int argCount = args.Count;
            if (argCount > 0)
            {
                _m_boxId = (long)args[0];
            }

            if(argCount > 1)
            {
                _m_aOnClickNextStageBtn = (Action)args[1];
            }

            _refreshWnd();
        }

        /// <summary>
        /// Clears the grid first and then notifies the caller, on any hide, including the rollback
        /// started by the next-stage button.
        /// </summary>
        protected override void _onHideWndMG()
        {
            if(_m_wItemContainerWnd != null)
            {
                _m_wItemContainerWnd.resetWnd();
            }

            if (_m_aOnClickNextStageBtn != null)
            {
                _m_aOnClickNextStageBtn();
            }
        }

        protected override void _onReset()
        {
            if (_m_wItemContainerWnd != null)
            {
                _m_wItemContainerWnd.resetWnd();
            }
        }

        protected override void _onDiscard()
        {
            if (_m_wItemContainerWnd != null)
            {
                _m_wItemContainerWnd.discard();
            }

            _m_wItemContainerWnd = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            monoItemContainer = wnd.GetSingleProperty("monoItemContainer") as GGUIMonoCommonItemGrid;
            btnNextStage = wnd.GetSingleProperty("btnNextStage") as GameObject;

            if (monoItemContainer != null)
            {
                _m_wItemContainerWnd = new GGUIWndCommonItemGrid(monoItemContainer);
            }

            MGUtil.combineBtnClick(btnNextStage, _onClickNextStageButton);

            // Created once here and reused by each refresh.
            _m_itemInfoList = new List<CommonCostItem>();
        }

        private void _refreshWnd()
        {
            // An unknown box id returns before the list is cleared, leaving the grid untouched.
            CommonBoxRefObj boxRefObj = GRefdataCoreMgr.instance.commonBoxRefCore.getRef(_m_boxId);
            if(boxRefObj == null)
            {
                return;
            }

            _m_itemInfoList.Clear();

            // Only the box's single item entry is added, so for a found box the grid always shows
            // exactly one element.
            _m_itemInfoList.Add(boxRefObj.item);


            if(_m_wItemContainerWnd != null)
            {
                _m_wItemContainerWnd.showWnd();

                _m_wItemContainerWnd.showItemList(_m_itemInfoList);
            }
        }
        private void _onClickNextStageButton(GameObject _go)
        {
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
        }
    }
}
