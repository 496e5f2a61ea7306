/*
 * Lazily created single instance holding two item caches, one for left-side and one for right-side
 * red packet chat entries. Callers pick a cache by side, start its asset load, and receive either
 * the loaded template or a popped item once loading completes. Items go back to the cache matching
 * their own-message flag, and discard tears both caches down.
 */
using UnityEngine;
using FENTEDOR.CustomUI;
using FENTEDOR.Hotfix;

namespace FENTEDOR
{
	public class HotfixChatItemDetailCacheMgr
	{
		private static HotfixChatItemDetailCacheMgr _g_instance;
		private GUIChatTestItemWndCache _m_wRedPackstLCache;
		private GUIChatTestItemWndCache _m_wRedPackstRCache;
		/// <summary>
		/// Created on first access; discard() clears the caches but leaves this instance in place.
		/// </summary>
		public static HotfixChatItemDetailCacheMgr instance { get { if (_g_instance == null) _g_instance = new HotfixChatItemDetailCacheMgr(); return _g_instance; } }

		private HotfixChatItemDetailCacheMgr()
		{
			_m_wRedPackstLCache = new GUIChatTestItemWndCache(1, 30);
			_m_wRedPackstRCache = new GUIChatTestItemWndCache(1, 30);

		}
		public void loadRedPacketMono(bool _isLeft, CommonAssetPathInfo _pathInfo, System.Action<GUIMonoSkin> _loaded)
		{
			GUIChatTestItemWndCache cache = _isLeft ? _m_wRedPackstLCache : _m_wRedPackstRCache;

			// Later init calls return early while a load is in flight or once the template is set,
			// so each request can call it.
			cache.init(_pathInfo);
			cache.regLoadDoneDelegate(() => { _loaded(cache.monoWnd); });
		}
		public void loadRedPacketItem(bool _isLeft, CommonAssetPathInfo _pathInfo, System.Action<NPGGUISubWndCustom> _action, TestChatContent _content)
		{
			if (_action == null) return;

			GUIChatTestItemWndCache cache = _isLeft ? _m_wRedPackstLCache : _m_wRedPackstRCache;
			cache.init(_pathInfo);
			// Runs at once if the cache has already finished loading, otherwise when it does; the
			// item is shown and handed to the caller before setInfo fills it.
			cache.regLoadDoneDelegate(() => {
				GUIWndChatTestItem item = cache.popItem();
				item.showWnd();
				if(_action != null)
                {
					_action.Invoke(item);
				}
				item.setInfo(!_isLeft, _content);
			});
		}
		public void pushBackRedPacketItem(NPGGUISubWndCustom _item)
		{
			GUIWndChatTestItem item = _item as GUIWndChatTestItem;
			// A right-side item was set up as the player's own message (see loadRedPacketItem).
			if (item != null && item.isMyMsg)
				_m_wRedPackstRCache.pushBackCacheItem(item);
			else
				_m_wRedPackstLCache.pushBackCacheItem(item);
		}
		public void discard()
		{
			if (_m_wRedPackstLCache != null)
				_m_wRedPackstLCache.discard();
			if (_m_wRedPackstRCache != null)
				_m_wRedPackstRCache.discard();
		}
	}
}
