/*
 * Loads one text asset and passes its whole text to a subclass's parseFromString, then reports the
 * outcome through the callbacks given to init. In the editor, loading goes through
 * ALLocalResLoaderMgr, which is given both _onAssetLoaded and _onLocalObjLoaded; elsewhere the
 * resource core loads the bundle and _onAssetLoaded reads the object out of it by name. _m_bInit
 * marks a load as started and stays set after success, while _m_bLoaded marks a successful parse.
 * The stored callbacks are cleared before a success or fail callback runs, so each fires at most
 * once.
 */
using System;
using ALPackage;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
	/// <summary>
	///仿制出来的_ATMGTextRefListCore类，泛型有部分不能解决，导致部分类无法用好该类 
	/// </summary>
	public abstract class _ATMGTextRefGeneralCore : _IALInitRefObj
	{
		/// <summary>
		/// Set when a load starts, cleared again on failure, and kept after success.
		/// </summary>
		private bool _m_bInit;
		/// <summary>
		/// Set only by _dealSuccessCallback and never cleared.
		/// </summary>
		private bool _m_bLoaded;
		private Action _m_dDelegate;
		private Action<Type,_IALInitRefObj> _m_dFailDelegate;


		protected abstract _AALResourceCore _resCore{ get; }
		protected abstract string _assetPath{ get; }
		protected abstract string _objName{ get; }

		
		protected abstract void parseFromString( string _string );

		protected _ATMGTextRefGeneralCore()
		{
			_m_bInit = false;
		}

		/// <summary>
		/// The done callback still waiting to run; null once it has been called.
		/// </summary>
		public Action finalDelegate
		{
			get
			{
				return _m_dDelegate;
			}
		}

		public void init( Action _doneDelegate,Action<Type,_IALInitRefObj> _onFail )
		{
			// A repeat call after a successful load reports done at once; while a load is still
			// in flight its callbacks are added to the stored ones.
			if ( _m_bInit )
			{
				if ( !_m_bLoaded )
				{
					_m_dDelegate += _doneDelegate;
					_m_dFailDelegate += _onFail;
					return;
				}
				if ( _doneDelegate != null )
					_doneDelegate();
				_reset();
				return;
			}
			_m_dDelegate = _doneDelegate;
			_m_dFailDelegate = _onFail;

			// Set before loading; an exception caught below clears it again unless the load
			// already succeeded, with neither callback called.
			_m_bInit = true;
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
				_m_bInit = _m_bLoaded;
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
				_dealFailCallback();
				return;
			}

			// Several tables share one bundle, so only the object named _objName is read from it.
			TextAsset _refAsset = _assetObj.load( _objName ) as TextAsset;
			if ( null == _refAsset )
			{
				if ( Application.isEditor )
				{
					Debug.LogWarning( ToString() + " Basic Ref Load err!" );
				}

				_dealFailCallback();
				return;
			}
			// Trimmed so leading and trailing blank lines do not reach the parser; null text stays
			// null.
			string _refString = _refAsset.text?.Trim();

			try
			{
				// Parse exceptions are turned into the fail path, so a bad table reports through
				// the fail callback instead of throwing out of the load callback.
				parseFromString( _refString);
			}
			catch ( Exception _e )
			{
				Debug.LogError(string.Format("_ATMGTextRefGeneralCore解析异常:{0}\n{1}",_e,_refString));
				_dealFailCallback();
				return;
			}
			
			
			
			_dealSuccessCallback();
		}



		public void _onLocalObjLoaded( UnityEngine.Object _obj )
		{
			// Outside the editor this callback does nothing.
			if ( Application.isEditor )
			{
				if ( null == _obj )
				{
					if ( Application.isEditor )
					{
						Debug.LogWarning( ToString() + " Basic Ref Download err!" );
					}
					
					_dealFailCallback();
					return;
				}

				TextAsset _refAsset = _obj as TextAsset;
				if ( null == _refAsset )
				{
					if ( Application.isEditor )
					{
						Debug.LogWarning( ToString() + " Basic Ref Load err!" );
					}
					
					_dealFailCallback();
					return;
				}


				// On this path the text is passed untrimmed and a parse exception is not caught
				// here.
				parseFromString( _refAsset.text);
				_dealSuccessCallback();
			}

		}

		/// <summary>
		/// The callback is copied and the stored ones cleared before it runs, so an init call made
		/// from inside it sees _m_bLoaded set and reports done at once.
		/// </summary>
		protected void _dealSuccessCallback()
		{
			_m_bLoaded = true;
			if ( _m_dDelegate != null )
			{
				Action _delegateCache = _m_dDelegate;
				_reset();
				_delegateCache();
			}

		}
		protected void _dealFailCallback()
		{
			// Clearing _m_bInit lets a later init start a fresh load; the fail callback receives
			// this object's own concrete type.
			_m_bInit = false;
			if ( _m_dFailDelegate != null )
			{
				Action<Type,_IALInitRefObj> _failDelegateCache = _m_dFailDelegate;
				_reset();
				_failDelegateCache(GetType(),this);
			}
		}

		/// <summary>
		/// Editor only: runs the done callback without loading or parsing, so _m_bLoaded keeps its
		/// current value.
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
			_m_dDelegate = null;
			_m_dFailDelegate = null;
		}

	}
}
