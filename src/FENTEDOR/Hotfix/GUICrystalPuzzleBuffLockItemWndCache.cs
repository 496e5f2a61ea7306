/*
 * Pooled cache for crystal-puzzle buff lock items, built by cloning a GUIMonoSkin template and
 * wrapping each clone in a GUIWndCrystalPuzzleBuffLuckItem. The base controller drives the
 * overrides. Reset hides an item, discard also frees its game object, and the init and pop hooks
 * are empty.
 */
using ALPackage;
using DG.Tweening;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUICrystalPuzzleBuffLockItemWndCache : _AHotfixCacheController<GUIWndCrystalPuzzleBuffLuckItem, GUIMonoSkin>
    {
        protected override string _warningTxt { get { return "GUICrystalPuzzleBuffLockItemWndCache"; } }

        /// <summary>
        /// Hands the count bounds to the base cache with no extra setup.
        /// </summary>
        public GUICrystalPuzzleBuffLockItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {

        }

        #region 基类函数

        protected override void _onInit(GUIMonoSkin _template)
        {
        }

        /// <summary>
        /// Returns null rather than an item if there is no template or the clone fails; every
        /// successful call wraps a new clone.
        /// </summary>
        protected override GUIWndCrystalPuzzleBuffLuckItem _createItem(GUIMonoSkin _template)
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
            return new GUIWndCrystalPuzzleBuffLuckItem(newGUISkin);
        }

        /// <summary>
        /// A reset item is only hidden; a null item is skipped.
        /// </summary>
        protected override void _resetItem(GUIWndCrystalPuzzleBuffLuckItem _item)
        {
            if (_item != null)
            {
                _item.hideWnd();
            }
        }

        /// <summary>
        /// Discards the wrapper first, then releases its goItem through HofixCommon; null items do
        /// nothing.
        /// </summary>
        protected override void _discardItem(GUIWndCrystalPuzzleBuffLuckItem _item)
        {
            if (_item != null)
            {
                _item.discard();
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }

        protected override void _onPopItem(GUIWndCrystalPuzzleBuffLuckItem _item)
        {

        }
        #endregion
    }
}
