/*
 * Loads a text asset, turns it into T rows through the subclass's parseStringToRefList, appends
 * them to the inherited list with initData, then calls the done callback. _m_bLoading stops a
 * second load from starting while one is pending, and _m_bInit records that rows were added, so
 * later init calls just report done. In the editor the load goes through ALLocalResLoaderMgr with
 * both callbacks; elsewhere the resource core loads the bundle. The fail callback is given
 * typeof(T), the row type, not the loader's own type.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
	/// <summary>
	/// Text Ref list core，外部需要继承该类实现 parseStringToRefList 函数
	/// </summary>
	public abstract class _ATMGTextRefListCore<T> : _TALBasicRefListCore<T>,_IALInitRefObj where T:_IMGBasicParseStringRefObj
	{
		/// <summary>
		/// Set only once rows have been added and never cleared, so init never loads the table a
		/// second time.
		/// </summary>
		private bool _m_bInit;
		/// <summary>
		/// Cleared by _reset, so every path through the load callbacks ends the load.
		/// </summary>
		private bool _m_bLoading;
		private Action _m_dDelegate;
		private Action<Type,_IALInitRefObj> _m_dFailDelegate;



		protected abstract _AALResourceCore _resCore{ get; }
		protected abstract string _assetPath{ get; }
		protected abstract string _objName{ get; }

		protected abstract List<T> parseStringToRefList( String _string );//从检查前的string解析成正常T列表

		protected _ATMGTextRefListCore()
		{
			_m_bInit = false;
		}

		public Action finalDelegate
		{
			get
			{
				return _m_dDelegate;
			}
		}

		public void init( Action _doneDelegate,Action<Type,_IALInitRefObj> _onFail )
		{
			// A repeat call while a load is in flight joins the stored callbacks; after a successful
			// load it reports done at once.
			if ( _m_bLoading )
			{
				_m_dDelegate += _doneDelegate;
				_m_dFailDelegate += _onFail;
				return;
			}
			if ( _m_bInit )
			{
				if ( _doneDelegate != null )
					_doneDelegate();
				_reset();
				return;
			}
			_m_dDelegate = _doneDelegate;
			_m_dFailDelegate = _onFail;

			_m_bLoading = true;
			try
			{
				
				if ( Application.isEditor )
				{
					ALLocalResLoaderMgr.instance.loadTextAsset( _assetPath, _objName,
						_onAssetLoaded, null, _onLocalObjLoaded,_resCore );
				}
				else
				{
					_resCore.loadAsset( _assetPath, _onAssetLoaded, null );
				}
			}
			catch ( Exception _e )
			{
				Debug.LogError(string.Format("读取表格{0}, {1}出现错误\n{2}",_assetPath,_objName,_e));
				// Only the loading flag is cleared; the stored callbacks are not called and stay
				// until the next init replaces them.
				_m_bLoading = false;
			}
		}

		public void _onAssetLoaded( bool _isSuc, ALAssetBundleObj _assetObj )
		{
			if ( !_isSuc )
			{
				if ( Application.isEditor )
				{
					Debug.LogWarning( ToString() + " Basic Ref Download err!" );
				}
				if ( _m_dFailDelegate != null )
				{
					// typeof(T) here is the row type, whereas the general loader reports its own
					// type.
					_m_dFailDelegate( typeof(T), this );
				}
				_reset();
				return;
			}

			TextAsset _refAsset = _assetObj.load( _objName ) as TextAsset;
			if ( null == _refAsset )
			{
				if ( Application.isEditor )
				{
					Debug.LogWarning( ToString() + " Basic Ref Load err!" );
				}
				if ( _m_dFailDelegate != null )
				{
					_m_dFailDelegate( typeof(T), this );
				}
				_reset();
				return;
			}
			// Trimmed so a trailing newline adds no blank line.
			string _refString = _refAsset.text.Trim();

			List<T> _resultList = parseStringToRefList( _refString );

			// initData appends, so a second parse would add duplicate rows; _m_bInit keeps init
			// from loading again.
			initData( _resultList );
			_m_bInit = true;
			if ( _m_dDelegate != null )
			{
				// The done callback runs before _reset, so an init called from inside it still
				// sees _m_bLoading set, and the callbacks it adds are cleared by the _reset below
				// without ever being called.
				_m_dDelegate();
			}

			_reset();
		}

		public void _onLocalObjLoaded( UnityEngine.Object _obj )
		{
			if ( Application.isEditor )
			{
				if ( null == _obj )
				{
					if ( Application.isEditor )
					{
						Debug.LogWarning( ToString() + " Basic Ref Download err!" );
					}
					if ( _m_dFailDelegate != null )
					{
						_m_dFailDelegate( typeof(T), this );
					}
					_reset();
					return;
				}

				TextAsset _refAsset = _obj as TextAsset;
				if ( null == _refAsset )
				{
					if ( Application.isEditor )
					{
						Debug.LogWarning( ToString() + " Basic Ref Load err!" );
					}
					if ( _m_dFailDelegate != null )
					{
						_m_dFailDelegate( typeof(T), this );
					}
					_reset();
					return;
				}


				List<T> _resultList = parseStringToRefList( _refAsset.text);
				initData( _resultList );
				_m_bInit = true;
				if ( _m_dDelegate != null )
				{
					_m_dDelegate();
				}
				_reset();
			}

		}

		/// <summary>
		/// Editor only: calls the done callback without adding rows, leaving _m_bInit false, so a
		/// later init still loads.
		/// </summary>
		public void forceDone()
		{
			if ( Application.isEditor )
			{
				if ( _m_dDelegate != null )
				{
					_m_dDelegate();
				}
				_reset();
			}
		}
		protected void _reset()
		{
			// Clearing _m_bLoading here is what lets the next init start a new load after a
			// failure.
			_m_dDelegate = null;
			_m_dFailDelegate = null;
			_m_bLoading = false;
		}

	}
}
