/*
 * Pools the cube cells of the crystal puzzle map, each a GUIWndCrystalPuzzleCubeItem built on a
 * fresh clone of the GUIMonoSkin template. A returned cell is hidden rather than destroyed, so it
 * can be handed out again; only disposal releases the cloned game object.
 */
using ALPackage;
using MG.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    // 物品池工厂接口
    public class GUICrystalPuzzleMapCubeItemWndCache: _AHotfixCacheController<GUIWndCrystalPuzzleCubeItem, GUIMonoSkin>
	{
		protected override string _warningTxt
		{
			get
			{
				return "GUICrystalPuzzleMapCubeItemWndCache";
			}
		}
		public GUICrystalPuzzleMapCubeItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
		{
		}
        protected override void _onInit(GUIMonoSkin _template){}
		protected override GUIWndCrystalPuzzleCubeItem _createItem(GUIMonoSkin _template)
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
			
			return new GUIWndCrystalPuzzleCubeItem(goItem);
		}

		protected override void _resetItem(GUIWndCrystalPuzzleCubeItem _item)
		{
			if (_item != null)
			{
				_item.hideWnd();
			}
		}
		/// <summary>
		/// The wrapper is discarded first, while its goItem is still live, and then the object
		/// itself is released.
		/// </summary>
		protected override void _discardItem(GUIWndCrystalPuzzleCubeItem _item)
		{
			if (_item != null)
			{
				_item.discard();
				HofixCommon.releaseGameObj(_item.goItem);
			}
		}
		protected override void _onPopItem(GUIWndCrystalPuzzleCubeItem _item){}
	}
}
