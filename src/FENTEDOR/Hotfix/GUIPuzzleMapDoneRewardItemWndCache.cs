/*
 * Maintains a pool of GUIWndPuzzleMapDoneRewardItem windows shown for a completed map, each cloned
 * from a GUIMonoSkin template. _createItem makes and wraps a clone. _resetItem hides an item.
 * _discardItem discards the wrapper and then releases its goItem through
 * HofixCommon.releaseGameObj. The init and pop hooks do nothing, so a popped item is in whatever
 * state it was left in.
 */
using Common.CustomUI;
using Hotfix;
using FENTEDOR.CustomUI;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GUIPuzzleMapDoneRewardItemWndCache : _AHotfixCacheController<GUIWndPuzzleMapDoneRewardItem, GUIMonoSkin>
    {
        protected override string _warningTxt
        {
            get { return "GUIPuzzleMapDoneRewardItemWndCache"; }
        }
        //--------------------------------------------------------------------------------------------------------------
        public GUIPuzzleMapDoneRewardItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _onInit(GUIMonoSkin _template)
        {
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override GUIWndPuzzleMapDoneRewardItem _createItem(GUIMonoSkin _template)
        {
            // Null template, null result: nothing is cloned.
            if (null == _template)
            {
                return null;
            }
            
            var newInst = UnityEngine.Object.Instantiate(_template);
            // If Unity's overloaded null check fails on the clone, the pool gets null instead of a
            // wrapper.
            if (null == newInst)
            {
                return null;
            }
            return new GUIWndPuzzleMapDoneRewardItem(newInst);
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _resetItem(GUIWndPuzzleMapDoneRewardItem _item)
        {
            if (null != _item)
            {
                // A reset item is hidden but keeps its content.
                _item.hideWnd();
            }
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _discardItem(GUIWndPuzzleMapDoneRewardItem _item)
        {
            if (null != _item)
            {
                _item.discard();
                // Teardown order is wrapper first, then its goItem.
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }
        //--------------------------------------------------------------------------------------------------------------
        protected override void _onPopItem(GUIWndPuzzleMapDoneRewardItem _item)
        {
           
        }
        //--------------------------------------------------------------------------------------------------------------
    }
}
