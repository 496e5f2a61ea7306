/*
 * Pools the rows of the crystal puzzle buff selection list. Each pooled row is a
 * GUIWndCrystalPuzzleBuffSelectItem wrapped around a clone of the GUIMonoSkin template. Creation
 * clones the template and wraps it, reset hides the row, and disposal tears down the wrapper
 * before releasing its game object.
 */
using ALPackage;
using MG.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    // 物品池工厂接口
    public class GUICrystalPuzzleBuffSelectItemWndCache: _AHotfixCacheController<GUIWndCrystalPuzzleBuffSelectItem, GUIMonoSkin>
	{
		protected override string _warningTxt
		{
			get
			{
				return "GUICrystalPuzzleBuffSelectItemWndCache";
			}
		}
		public GUICrystalPuzzleBuffSelectItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
		{
		}
        protected override void _onInit(GUIMonoSkin _template){}
		/// <summary>
		/// Yields null instead of a row when the template is missing or cloning fails.
		/// </summary>
		protected override GUIWndCrystalPuzzleBuffSelectItem _createItem(GUIMonoSkin _template)
		{
			if (_template == null)
			{
				return null;
			}
			
			var goItem = GameObject.Instantiate(_template);
			if (goItem == null)
			{
				return null;
			}
			
			return new GUIWndCrystalPuzzleBuffSelectItem(goItem);
		}

		protected override void _resetItem(GUIWndCrystalPuzzleBuffSelectItem _item)
		{
			if (_item != null)
			{
				_item.hideWnd();
			}
		}
		protected override void _discardItem(GUIWndCrystalPuzzleBuffSelectItem _item)
		{
			if (_item != null)
			{
				_item.discard();
				HofixCommon.releaseGameObj(_item.goItem);
			}
		}
		protected override void _onPopItem(GUIWndCrystalPuzzleBuffSelectItem _item){}
	}
}
