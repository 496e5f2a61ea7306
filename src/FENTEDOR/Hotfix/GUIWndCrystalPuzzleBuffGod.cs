/*
 * Shows the whole crystal puzzle item pool as a read-only reward list and runs an optional
 * callback when the window hides. Init looks up the monoItemContainer skin and wraps it in a
 * common item container. Each show rebuilds one display entry per pool row (type, id, count) in
 * that container. Hide invokes and then clears the stored callback, and discard releases the
 * container.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using FENTEDOR.CustomUI;
using FENTEDOR;
using UnityEngine.UI;
using Hotfix;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GUIWndCrystalPuzzleBuffGod : NPGGUIWndCustom
    {
        public GUIMonoSkin monoItemContainer;
        GUIWndCommonItemContainer _m_wRewardContainer;

        private Action _m_actionHide;

        public GUIWndCrystalPuzzleBuffGod(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.POP) : base(_monoAssetPath, _monoObjName, _layer)
        {

        }

        /// <summary>
        /// A parameter that is not an Action leaves the callback null, while a null parameter keeps
        /// whatever was stored; hide clears it in every case.
        /// </summary>
        protected override void _onShowWnd(object _customParam)
        {
            if (_customParam != null)
            {
                _m_actionHide = _customParam as Action;
            }

            if (_m_wRewardContainer != null)
            {
                List<ItemShowData> _showDatas = new List<ItemShowData>();
                foreach (var _item in HotfixRefdataCoreMgr.instance.crystalPuzzleItemPoolCore.refList)
                {
                    _showDatas.Add(new ItemShowData(_item.item.item.itemType, _item.item.item.itemId,
                       _item.item.count));
                }
                _m_wRewardContainer.setShowData(_showDatas);
            }
        }

        protected override void _onHideWndMG()
        {
            // Cleared after the call so the callback fires at most once per show.
            if (_m_actionHide != null)
            {
                _m_actionHide();
            }
            _m_actionHide = null;
        }

        protected override void _onReset()
        {

        }

        protected override void _onDiscard()
        {
            if (_m_wRewardContainer != null)
            {
                _m_wRewardContainer.discard();
            }
            _m_wRewardContainer = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            monoItemContainer = wnd.GetSingleProperty("monoItemContainer") as GUIMonoSkin;
            if (monoItemContainer != null)
            {
                _m_wRewardContainer = new GUIWndCommonItemContainer(monoItemContainer);
            }

        
        }
    }
}
