/*
 * Lists food reward previews in a scroll view, one pooled item per reward. Show takes a list of
 * reward entries and builds a fresh item cache from prefabMono. It pops one item per entry,
 * parents it under transItemParent, fills it and scrolls to the top, and it also sets a refresh
 * note showing the server time zone. Hide and discard both return every item to the cache and then
 * discard the cache, so each show starts with a new one.
 */
namespace FENTEDOR.Hotfix
{
    using ALPackage;
    using global::Hotfix.HotfixCommon;
    using FENTEDOR.CustomUI;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class GUIWndGeneralActivityFoodPreview : NPGGUIWndCustom
    {
        public GUIMonoSkin prefabMono;
        public RectTransform transItemParent;
        public MGScrollRect scrollRect;
        public TextEx txtRefreshDesc;
        /// <summary>
        /// Created on each show and set to null on hide or discard.
        /// </summary>
        private GUIGeneralFoodPreviewRewardWndCache _m_cacheItem;
        /// <summary>
        /// Items now on screen. They must be pushed back to the cache that produced them before
        /// that cache is discarded.
        /// </summary>
        private List<GUIWndGenealFoodPreviewRewardItem> _m_generalItemList = new List<GUIWndGenealFoodPreviewRewardItem>();

        public GUIWndGeneralActivityFoodPreview(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.NORMAL_LAYER) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        /// <summary>
        /// The loop reaches _m_cacheItem only when items exist, and items exist only while a cache
        /// does, because show fills both together and hide or discard empties both together.
        /// </summary>
        protected override void _onDiscard()
        {
            if (this._m_generalItemList != null)
            {
                for (int i = 0; i < this._m_generalItemList.Count; i++)
                {
                    this._m_cacheItem.pushBackCacheItem(this._m_generalItemList[i]);
                }
                this._m_generalItemList.Clear();
            }
            if (this._m_cacheItem != null)
            {
                this._m_cacheItem.discard();
            }
            this._m_cacheItem = null;
        }

        protected override void _onHideWndMG()
        {
            if (this._m_generalItemList != null)
            {
                for (int i = 0; i < this._m_generalItemList.Count; i++)
                {
                    this._m_cacheItem.pushBackCacheItem(this._m_generalItemList[i]);
                }
                this._m_generalItemList.Clear();
            }
            if (this._m_cacheItem != null)
            {
                this._m_cacheItem.discard();
            }
            this._m_cacheItem = null;
        }

        protected override void _onReset()
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            if (_customParam != null)
            {
                List<Food_RewardItem> list = _customParam as List<Food_RewardItem>;
                if (list != null)
                {
                    this._m_cacheItem = new GUIGeneralFoodPreviewRewardWndCache(3, 100);
                    this._m_cacheItem.init(this.prefabMono);
                    foreach (Food_RewardItem item in list)
                    {
                        GUIWndGenealFoodPreviewRewardItem itemWnd = this._m_cacheItem.popItem();
                        this._m_generalItemList.Add(itemWnd);
                        // The local position and scale are reset after reparenting, so a pooled
                        // item does not keep the transform it had from its previous use.
                        itemWnd.rectTransform.SetParent(this.transItemParent);
                        itemWnd.rectTransform.localPosition = Vector3.zero;
                        itemWnd.rectTransform.localScale = Vector3.one;
                        itemWnd.showWnd();
                        itemWnd.setInfo(item);
                    }
                    if (this.scrollRect != null)
                    {
                        // A vertical normalized position of 1 is the top, so the list opens at its
                        // first entry.
                        this.scrollRect.verticalNormalizedPosition = 1f;
                    }
                    ALUGUICommon.setLabelTxt(this.txtRefreshDesc, WCGSingleton<TextTranslate>.instance.getLanguage("#2_eat_food_reward_preview_tip", new object[] { TimeUtil.getServerTimeZone() }));
                }
            }
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            this.prefabMono = base.wnd.GetSingleProperty("prefabMono") as GUIMonoSkin;
            this.transItemParent = base.wnd.GetSingleProperty("transItemParent") as RectTransform;
            this.scrollRect = base.wnd.GetSingleProperty("scrollRect") as MGScrollRect;
            this.txtRefreshDesc = base.wnd.GetSingleProperty("txtRefreshDesc") as TextEx;
        }
    }
}
