/*
 * Base for a pooled UI cache whose template window is loaded asynchronously from an asset bundle.
 * init starts one load tagged with a fresh serial, and the load callback feeds _loadUIDelegate.
 * That method reads the named GameObject, takes its TEMP component and passes it to the base
 * class's init, while the _onInit override fires the queued done callbacks. regLoadDoneDelegate
 * queues callbacks until a load attempt ends and runs them at once afterwards. Failures log an
 * error and still fire the queue, so callers can be called with a null monoWnd.
 */
using System;

using UnityEngine;

namespace FENTEDOR
{
	using Object = UnityEngine.Object;

	/// <summary>
	/// 需要在Hotfix中处理初始化的CommonAsset UI(GUIPackage中的UI成员)缓存控制对象基类
	/// </summary>
	public abstract class _HotfixCommonAssetUICacheController<T, TEMP> : ALPackage._HotfixBaseCacheController<T, TEMP>
	{
		/// <summary>
		/// Serial of the current load; set to -1 by _discard so that pending load results are
		/// dropped.
		/// </summary>
		protected long _m_lLoadSerialize;

		private System.Action _m_dOnLoadDone;
		private CommonAssetPathInfo _m_iAssetPath;
		private TEMP _m_monoWnd;
		private bool _m_bIsIniting;
		private bool _m_bIsInited;
		protected abstract ALPackage._AALResourceCore _resourceCore { get; }
		public TEMP monoWnd { get { return _m_monoWnd; } }
		
		protected _HotfixCommonAssetUICacheController(int _minCount, int _maxCount)
			: base(_minCount, _maxCount)
		{

		}
		protected _HotfixCommonAssetUICacheController(int _minCount, int _maxCount, int _addUnit)
			: base(_minCount, _maxCount, _addUnit)
		{

		}

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="_assetPath"></param>
		public void init(CommonAssetPathInfo _assetPath)
		{
			// After a failed load both conditions are clear, so a later init call tries the load
			// again.
			if (_m_monoWnd != null || _m_bIsIniting)
				return;

			_m_lLoadSerialize = ALPackage._AALMonoMain.newObjSerialzie();

			_m_bIsIniting = true;
			_m_iAssetPath = _assetPath;
			// 加载GUI信息
			long serial = _m_lLoadSerialize;
			_resourceCore.loadAsset(_m_iAssetPath.assetPath, (_isSuc, _assetObj) =>
			{
				// A result belonging to an earlier load is ignored once a newer load has started.
				if (_m_lLoadSerialize != -1 && _m_lLoadSerialize != serial)
					return;
				_loadUIDelegate(_isSuc, _assetObj);
			}, null);
		}
		public void regLoadDoneDelegate(System.Action _delegate)
		{
			if (_delegate == null)
				return;
			
			// This flag is set when any load attempt ends, successful or not, so late registrants
			// run immediately even if monoWnd is null.
			if (_m_bIsInited)
			{
				_delegate();
				return;
			}

			if (_m_dOnLoadDone == null)
				_m_dOnLoadDone = _delegate;
			else
				_m_dOnLoadDone += _delegate;
		}
		public void asyncLoad(System.Action<T> _onLoaded)
		{
			if (_onLoaded == null)
				return;

			// Deferring popItem into the done callback means it is not called before the load
			// attempt ends.
			regLoadDoneDelegate(() => { _onLoaded(popItem()); });
		}
		public void discardItem(T _item)
		{
			pushBackCacheItem(_item);
		}

		protected void _loadUIDelegate(bool _isSuc, ALPackage.ALAssetBundleObj _assetObj)
		{
			_m_bIsIniting = false;
			_m_bIsInited = true;

			// A serial of -1 means the cache was discarded during the load; the flags are still
			// updated but no callbacks run.
			if (_m_lLoadSerialize == -1)
				return;

			if (!_isSuc)
			{
				global::Debug.LogError("Load GUI Assset: " + _m_iAssetPath.wndObjName + " res file load fail!");

				if (_m_dOnLoadDone != null)
					_m_dOnLoadDone();

				// Clearing the queue stops the same callbacks from firing again after a later
				// load.
				_m_dOnLoadDone = null;
				return;
			}

			var ui_obj = _assetObj.load(_m_iAssetPath.wndObjName) as GameObject;
			if (ui_obj == null)
			{
				global::Debug.LogError("Load GUI Assset: " + _m_iAssetPath.wndObjName + " res file load fail!");

				if (_m_dOnLoadDone != null)
					_m_dOnLoadDone();

				_m_dOnLoadDone = null;
				return;
			}

			_m_monoWnd = ui_obj.GetComponent<TEMP>();
			if (_m_monoWnd == null)
			{
				global::Debug.LogError("ui: " + _m_iAssetPath.wndObjName + " don't have Basic UI Mono: _AALBasicUIWndMono");

				if (_m_dOnLoadDone != null)
					_m_dOnLoadDone();

				_m_dOnLoadDone = null;
				return;
			}

			base.init(_m_monoWnd);
		}

		protected override void _discard()
		{
			base._discard();

			_m_bIsIniting = false;
			_m_bIsInited = false;
			_m_lLoadSerialize = -1;
			_m_monoWnd = default(TEMP);
		}
		/// <summary>
		/// Fires and clears the queued load-done callbacks, and _m_monoWnd is already set by then,
		/// so waiting callers see the template.
		/// </summary>
		protected sealed override void _onInit(TEMP _template)
		{
			if (_m_dOnLoadDone != null)
				_m_dOnLoadDone();

			_m_dOnLoadDone = null;
		}
	}
}
