/*
 * Shows the horses gained from a batch and, when closed with the back button, hands off to the
 * reward display. Opening expects an object[] holding the reward list, the batch list and a quit
 * callback. setShowData returns all current horse rows to a GUIHorseItemWndCache, then pops one
 * row per batch entry, parents it under transItemParent and fills it. On back, the reward list is
 * queued with the quit callback, or the callback runs directly when there is no reward list.
 */
using System.Collections.Generic;
using ALPackage;
using FENTEDOR.CustomUI;
using CommonEnum;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GUIWndTameHorseBatchHorseGet_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndTameHorseBatchHorseGet(_assetPath, _objName, _layer);
        }
    }
    public class GUIWndTameHorseBatchHorseGet : NPGGUIWndCustom
    {
        public GUIMonoSkin prefabHorseItem;

        public RectTransform transItemParent;

        private GUIHorseItemWndCache _m_cacheHorseItem;

        private List<GUIWndHorseItem> _m_listHorseItem;

        private List<TameHorseHorseBatchInfo> _m_listHorseData;

        private List<CommonItemData> _m_listRewardData;

        private System.Action _m_aOnQuit;

        public GUIWndTameHorseBatchHorseGet(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.SAME) : base(_monoAssetPath, _monoObjName, _layer)
        {
            _m_listHorseItem = new List<GUIWndHorseItem>();
        }
        protected override void _onShowWnd(object _customParam)
        {
            // Index 0 is the reward list, 1 the batch list and 2 the quit action; the casts and
            // indexing assume exactly this shape.
            object[] objInfo = (object[])_customParam;
            _m_aOnQuit = (System.Action)objInfo[2];
            this.setShowData((List<CommonItemData>)objInfo[0], (List<TameHorseHorseBatchInfo>)objInfo[1]);
        }
        protected override void _onHideWndMG()
        {
        }
        protected override void _onReset()
        {
        }
        protected override void _onDiscard()
        {
            for (int i = 0; i < _m_listHorseItem.Count; ++i)
            {
                // Rows still in the list are discarded directly, while rows sitting in the cache
                // go through the cache's discard.
                this._m_listHorseItem[i].discard();
            }
            this._m_listHorseItem.Clear();

            if (_m_cacheHorseItem != null)
            {
                _m_cacheHorseItem.discard();
            }
            _m_cacheHorseItem = null;
        }
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            this.prefabHorseItem = this.wnd.GetSingleProperty("prefabHorseItem") as GUIMonoSkin;
            this.transItemParent = this.wnd.GetSingleProperty("transItemParent") as RectTransform;

            if (this.prefabHorseItem != null)
            {
                // The cache is only created when the skin provides prefabHorseItem, with 3 and 100
                // passed as its min and max counts.
                _m_cacheHorseItem = new GUIHorseItemWndCache(3, 100);
                _m_cacheHorseItem.init(this.prefabHorseItem);
            }
        }

        public void setShowData(List<CommonItemData> _rewardList, List<TameHorseHorseBatchInfo> _batchList)
        {
            _m_listHorseData = _batchList;
            _m_listRewardData = _rewardList;
            // Rows are pushed back before the list is cleared, so each previously shown row
            // returns to the cache, where _resetItem hides it.
            for (int i = 0; i < _m_listHorseItem.Count; i++)
            {
                _m_cacheHorseItem.pushBackCacheItem(_m_listHorseItem[i]);
            }
            _m_listHorseItem.Clear();

            TameHorseHorseBatchInfo batchInfo = null;
            for (int i = 0; i < _m_listHorseData.Count; i++)
            {
                batchInfo = _m_listHorseData[i];
                GUIWndHorseItem horseItem = _m_cacheHorseItem.popItem();
                this._m_listHorseItem.Add(horseItem);
                horseItem.rectTransform.SetParent(transItemParent);
                // Position and scale are reset after reparenting, so a reused row sits at the
                // parent's origin at unit scale.
                horseItem.rectTransform.localPosition = Vector3.zero;
                horseItem.rectTransform.localScale = Vector3.one;

                horseItem.showWnd();
                horseItem.setShowData(batchInfo);
            }
        }

        protected override void _afterClickBackBtn()
        {
            base._afterClickBackBtn();
            if (_m_listRewardData == null)
            {
                if (_m_aOnQuit != null)
                {
                    _m_aOnQuit();
                }

                return;
            }
            NPGUIQueueMgr.instance.AddNode(new GQueueAddNodeGetItemNode(_m_listRewardData, _m_aOnQuit, ""));
        }
    }
}
