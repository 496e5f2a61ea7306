/*
 * Keeps a pool of puzzle buff-luck items, each built from a GUIMonoSkin template. The overrides
 * supply the pool's hooks: _createItem clones the template and wraps the clone in a
 * GUIWndPuzzleBuffLuckItem, _resetItem hides an item, and _discardItem tears the item down and
 * releases its goItem. The min and max counts go straight to the base controller.
 */
using Common;
using Common.CustomUI;
using Hotfix;
using FENTEDOR.CustomUI;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GUIPuzzleBuffLockItemWndCache : _AHotfixCacheController<GUIWndPuzzleBuffLuckItem, GUIMonoSkin>
    {
        /// <summary>
        /// Returns the class's own name as this pool's warning text.
        /// </summary>
        protected override string _warningTxt
        {
            get { return "GUIPuzzleBuffLockItemWndCache"; }
        }
        //--------------------------------------------------------------------------------------------------------------
        public GUIPuzzleBuffLockItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _onInit(GUIMonoSkin _template)
        {
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override GUIWndPuzzleBuffLuckItem _createItem(GUIMonoSkin _template)
        {
            // A null template yields null instead of an item, so no clone is attempted.
            if (null == _template)
            {
                return null;
            }
            
            var newInst = UnityEngine.Object.Instantiate(_template);
            // Unity's overloaded null comparison also catches a clone that came back destroyed or
            // missing, and that gives null too rather than a wrapper around nothing.
            if (null == newInst)
            {
                return null;
            }
            return new GUIWndPuzzleBuffLuckItem(newInst);
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _resetItem(GUIWndPuzzleBuffLuckItem _item)
        {
            if (null != _item)
            {
                // Resetting only hides the item; nothing in its content is cleared here.
                _item.hideWnd();
            }
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _discardItem(GUIWndPuzzleBuffLuckItem _item)
        {
            if (null != _item)
            {
                _item.discard();
                // The wrapper is discarded first, and only then is its goItem handed to
                // HofixCommon.releaseGameObj.
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _onPopItem(GUIWndPuzzleBuffLuckItem _item)
        {
           
        }
        //--------------------------------------------------------------------------------------------------------------
    }
}
