/*
 * Pools chat test item windows for the hotfix chat. The overrides give the base controller its
 * resource core, a warning label, and hooks that build a GUIWndChatTestItem from a cloned
 * GUIMonoSkin template, reset it for reuse, and tear it down.
 */
using FENTEDOR; 
using FENTEDOR.CustomUI; 
using UnityEngine;  

namespace FENTEDOR.Hotfix
{
	public class GUIChatTestItemWndCache : _HotfixCommonAssetUICacheController<GUIWndChatTestItem, GUIMonoSkin>
	{
		protected override ALPackage._AALResourceCore _resourceCore
		{
			get
			{
				return GameResCore.instance;
			}
		}

		protected override string _warningTxt
		{
			get
			{
				return "GUIChatTestItemWndCache";
			}
		}
	    public GUIChatTestItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
	    {}

		/// <summary>
		/// Returns null when the template is null or the clone fails, so the cache gets no item
		/// rather than one wrapping a missing skin.
		/// </summary>
		protected override GUIWndChatTestItem _createItem(GUIMonoSkin _template)
		{
			if(null == _template)
			{
				return null;
			}
			
			GUIMonoSkin goWnd = GameObject.Instantiate(_template);
			if(null == goWnd)
			{
				return null;
			}
			return new GUIWndChatTestItem(goWnd);
		}
		
		protected override void _resetItem(GUIWndChatTestItem _item)
		{
			if(null == _item)
			{
				return;
			}
			_item.resetWnd();
		}
		
		protected override void _discardItem(GUIWndChatTestItem _item)
		{
			if(null == _item)
			{
				return;
			}
			_item.discard();
			
			//销毁gameObject
			HofixCommon.releaseGameObj(_item.goItem);
		}
	}
}
