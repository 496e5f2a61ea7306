/*
 * Provides a pool of GUIWndPuzzleCubeItem windows for puzzle map cubes, each wrapping its own
 * clone of a GUIMonoSkin template. The overrides decide how an item is made, what resetting it
 * means, and how it is destroyed. Resetting hides the item, and destroying it discards the wrapper
 * and then releases its goItem. The min and max counts are simply handed to the base controller.
 */
using Common.CustomUI;
using Hotfix;
using FENTEDOR.CustomUI;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GUIPuzzleMapCubeItemWndCache : _AHotfixCacheController<GUIWndPuzzleCubeItem, GUIMonoSkin>
    {
        protected override string _warningTxt
        {
            get { return "GUIPuzzleMapCubeItemWndCache"; }
        }
        //--------------------------------------------------------------------------------------------------------------
        public GUIPuzzleMapCubeItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _onInit(GUIMonoSkin _template)
        {
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override GUIWndPuzzleCubeItem _createItem(GUIMonoSkin _template)
        {
            // A missing template makes creation return null, not an item.
            if (null == _template)
            {
                return null;
            }
            
            var newInst = UnityEngine.Object.Instantiate(_template);
            // A clone that compares equal to null under Unity's rules also returns null.
            if (null == newInst)
            {
                return null;
            }
            return new GUIWndPuzzleCubeItem(newInst);
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _resetItem(GUIWndPuzzleCubeItem _item)
        {
            if (null != _item)
            {
                // Resetting just hides the cube item; its displayed data is left as it was.
                _item.hideWnd();
            }
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _discardItem(GUIWndPuzzleCubeItem _item)
        {
            if (null != _item)
            {
                _item.discard();
                // Release of goItem comes after the wrapper's discard.
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _onPopItem(GUIWndPuzzleCubeItem _item)
        {
           
        }
        //--------------------------------------------------------------------------------------------------------------
    }
}
