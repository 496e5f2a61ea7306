/*
 * Pools the reward rows shown when a crystal puzzle map is completed. The hooks mirror the other
 * puzzle caches: clone the template and wrap it in a GUIWndCrystalPuzzleMapDoneRewardItem, hide it
 * on return, and on disposal discard the wrapper and release the clone. Initialisation and pop
 * need no extra work here.
 */
using ALPackage;
using MG.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    // 物品池工厂接口
    public class GUICrystalPuzzleMapDoneRewardItemWndCache: _AHotfixCacheController<GUIWndCrystalPuzzleMapDoneRewardItem, GUIMonoSkin>
	{
		protected override string _warningTxt
		{
			get
			{
				return "GUICrystalPuzzleMapDoneRewardItemWndCache";
			}
		}
		public GUICrystalPuzzleMapDoneRewardItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
		{
		}
        protected override void _onInit(GUIMonoSkin _template){}
		/// <summary>
		/// A null template or a failed clone gives null rather than a half-built row.
		/// </summary>
		protected override GUIWndCrystalPuzzleMapDoneRewardItem _createItem(GUIMonoSkin _template)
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
			
			return new GUIWndCrystalPuzzleMapDoneRewardItem(goItem);
		}

		protected override void _resetItem(GUIWndCrystalPuzzleMapDoneRewardItem _item)
		{
			if (_item != null)
			{
				_item.hideWnd();
			}
		}
		protected override void _discardItem(GUIWndCrystalPuzzleMapDoneRewardItem _item)
		{
			if (_item != null)
			{
				_item.discard();
				HofixCommon.releaseGameObj(_item.goItem);
			}
		}
		protected override void _onPopItem(GUIWndCrystalPuzzleMapDoneRewardItem _item){}
	}
}
