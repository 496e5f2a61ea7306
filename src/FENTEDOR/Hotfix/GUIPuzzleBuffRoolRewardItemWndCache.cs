/*
 * Pools GUIWndPuzzleRollRewardItem windows made by cloning a GUIMonoSkin template. New items come
 * from _createItem. Reset hides an item, and discard tears down the wrapper and then releases its
 * goItem. The constructor only forwards the min and max counts to the base controller.
 */
using Common.CustomUI;
using Hotfix;
using FENTEDOR.CustomUI;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
	public class GUIPuzzleBuffRoolRewardItemWndCache : _AHotfixCacheController<GUIWndPuzzleRollRewardItem, GUIMonoSkin>
	{
		protected override string _warningTxt
		{
			get { return "GUIPuzzleBuffRoolRewardItemWndCache"; }
		}
		//--------------------------------------------------------------------------------------------------------------
		public GUIPuzzleBuffRoolRewardItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
		{
		}
		//--------------------------------------------------------------------------------------------------------------
		protected override void _onInit(GUIMonoSkin _template)
		{
		}
		//--------------------------------------------------------------------------------------------------------------
		protected override GUIWndPuzzleRollRewardItem _createItem(GUIMonoSkin _template)
		{
			// Without a template the pool receives null in place of a new item.
			if (null == _template)
			{
				return null;
			}
            
			var newInst = UnityEngine.Object.Instantiate(_template);
			// A clone that Unity's null comparison reports as null also gives null, so no item
			// wraps a missing object.
			if (null == newInst)
			{
				return null;
			}
			return new GUIWndPuzzleRollRewardItem(newInst);
		}
		//--------------------------------------------------------------------------------------------------------------
		protected override void _resetItem(GUIWndPuzzleRollRewardItem _item)
		{
			if (null != _item)
			{
				// A reset item is hidden, not emptied.
				_item.hideWnd();
			}
		}
		//--------------------------------------------------------------------------------------------------------------
		protected override void _discardItem(GUIWndPuzzleRollRewardItem _item)
		{
			if (null != _item)
			{
				_item.discard();
				// The game object is released after the wrapper's own discard has run.
				HofixCommon.releaseGameObj(_item.goItem);
			}
		}
		//--------------------------------------------------------------------------------------------------------------
		protected override void _onPopItem(GUIWndPuzzleRollRewardItem _item)
		{
           
		}
		//--------------------------------------------------------------------------------------------------------------
	}
}
