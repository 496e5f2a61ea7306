/*
 * Pooled cache for crystal-puzzle roll reward items: each one is a cloned GUIMonoSkin template
 * wrapped in a GUIWndCrystalPuzzleRollRewardItem. The base controller calls these overrides.
 * Resetting only hides an item, discarding also releases its game object, and init and pop do
 * nothing extra.
 */
using ALPackage;
using DG.Tweening;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUICrystalPuzzleBuffRoolRewardItemWndCache : _AHotfixCacheController<GUIWndCrystalPuzzleRollRewardItem, GUIMonoSkin>
    {
        protected override string _warningTxt { get { return "GUICrystalPuzzleBuffRoolRewardItemWndCache"; } }

        /// <summary>
        /// Forwards the count bounds to the base cache unchanged.
        /// </summary>
        public GUICrystalPuzzleBuffRoolRewardItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {

        }

        #region 基类函数

        protected override void _onInit(GUIMonoSkin _template)
        {
        }

        /// <summary>
        /// Gives null instead of an item when the template is null or Instantiate yields nothing;
        /// otherwise a new clone is wrapped on each call.
        /// </summary>
        protected override GUIWndCrystalPuzzleRollRewardItem _createItem(GUIMonoSkin _template)
        {
            if (_template == null)
            {
                return null;
            }
            GUIMonoSkin newGUISkin = GameObject.Instantiate(_template);
            if (newGUISkin == null)
            {
                return null;
            }
            return new GUIWndCrystalPuzzleRollRewardItem(newGUISkin);
        }

        /// <summary>
        /// Reset means hiding the item's window; null is ignored.
        /// </summary>
        protected override void _resetItem(GUIWndCrystalPuzzleRollRewardItem _item)
        {
            if (_item != null)
            {
                _item.hideWnd();
            }
        }

        /// <summary>
        /// The wrapper is discarded before HofixCommon releases its goItem; null items are skipped.
        /// </summary>
        protected override void _discardItem(GUIWndCrystalPuzzleRollRewardItem _item)
        {
            if (_item != null)
            {
                _item.discard();
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }

        protected override void _onPopItem(GUIWndCrystalPuzzleRollRewardItem _item)
        {

        }
        #endregion
    }
}
