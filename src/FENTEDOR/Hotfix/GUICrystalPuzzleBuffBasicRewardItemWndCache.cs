/*
 * Pooled cache for crystal-puzzle basic reward items: each item is made by cloning a GUIMonoSkin
 * template and wrapping the clone in a GUIWndCrystalPuzzleBasicRewardItem. The base controller
 * calls the overrides below. Here, resetting an item only hides it, discarding it also releases
 * its game object, and init and pop add nothing.
 */
using ALPackage;
using DG.Tweening;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUICrystalPuzzleBuffBasicRewardItemWndCache : _AHotfixCacheController<GUIWndCrystalPuzzleBasicRewardItem, GUIMonoSkin>
    {
        protected override string _warningTxt { get { return "GUICrystalPuzzleBuffBasicRewardItemWndCache"; } }

        /// <summary>
        /// Passes the count bounds straight to the base cache and does no setup of its own.
        /// </summary>
        public GUICrystalPuzzleBuffBasicRewardItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {

        }

        #region 基类函数

        protected override void _onInit(GUIMonoSkin _template)
        {
        }

        /// <summary>
        /// Yields null instead of an item when the template is missing or Instantiate returns
        /// nothing; otherwise each call makes a fresh clone.
        /// </summary>
        protected override GUIWndCrystalPuzzleBasicRewardItem _createItem(GUIMonoSkin _template)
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
            return new GUIWndCrystalPuzzleBasicRewardItem(newGUISkin);
        }

        /// <summary>
        /// Hiding is the whole reset; null items are ignored.
        /// </summary>
        protected override void _resetItem(GUIWndCrystalPuzzleBasicRewardItem _item)
        {
            if (_item != null)
            {
                _item.hideWnd();
            }
        }

        /// <summary>
        /// The wrapper's discard runs before HofixCommon releases its goItem; null items are
        /// skipped.
        /// </summary>
        protected override void _discardItem(GUIWndCrystalPuzzleBasicRewardItem _item)
        {
            if (_item != null)
            {
                _item.discard();
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }

        protected override void _onPopItem(GUIWndCrystalPuzzleBasicRewardItem _item)
        {

        }
        #endregion
    }
}
