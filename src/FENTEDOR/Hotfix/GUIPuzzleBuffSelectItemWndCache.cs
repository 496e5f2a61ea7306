/*
 * Supplies the creation, reset and teardown steps for a pool of GUIWndPuzzleBuffSelectItem
 * windows. Each item is a fresh clone of the GUIMonoSkin template passed to _createItem. A reset
 * item is only hidden, while a discarded one is torn down and then has its goItem released through
 * HofixCommon.releaseGameObj. No work is done on init or when an item is popped.
 */
using Common;
using Common.CustomUI;
using Hotfix;
using FENTEDOR.CustomUI;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GUIPuzzleBuffSelectItemWndCache : _AHotfixCacheController<GUIWndPuzzleBuffSelectItem, GUIMonoSkin>
    {
        protected override string _warningTxt
        {
            get { return "GUIPuzzleBuffSelectItemWndCache"; }
        }
        //--------------------------------------------------------------------------------------------------------------
        public GUIPuzzleBuffSelectItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _onInit(GUIMonoSkin _template)
        {
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override GUIWndPuzzleBuffSelectItem _createItem(GUIMonoSkin _template)
        {
            // Creation stops with null when there is no template to clone.
            if (null == _template)
            {
                return null;
            }
            
            var newInst = UnityEngine.Object.Instantiate(_template);
            // The clone is checked through Unity's overloaded null test, and a null result is
            // passed back instead of a wrapper.
            if (null == newInst)
            {
                return null;
            }
            return new GUIWndPuzzleBuffSelectItem(newInst);
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _resetItem(GUIWndPuzzleBuffSelectItem _item)
        {
            if (null != _item)
            {
                // Hiding is the only reset step; any content set earlier stays on the item.
                _item.hideWnd();
            }
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _discardItem(GUIWndPuzzleBuffSelectItem _item)
        {
            if (null != _item)
            {
                _item.discard();
                // The wrapper's discard runs before its goItem is released, so the window is torn
                // down while its object still exists.
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _onPopItem(GUIWndPuzzleBuffSelectItem _item)
        {
           
        }
        //--------------------------------------------------------------------------------------------------------------
    }
}
