/*
 * Keeps rows in a list and finds them by a linear scan. getRef(long) returns the first row whose
 * _refId equals the id, and getRef(Func) the first row that passes the test. Both return
 * default(T), which is null for reference types, when nothing matches. With duplicate ids, only
 * the earliest added row can be found by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
	/// <summary>
	/// Basic Ref List core
	/// 原本mirror的类设计得比较绕，原则上data应该与init分离，但策划目前的表格读写格式很难分离，导致设计的太绕，这个是简化过的refdata类
	/// </summary>
	public class _TALBasicRefListCore<T> where T:ALPackage._IALBasicRefObj
	{

		private List<T> _m_dicRef;
		public _TALBasicRefListCore()
		{
			_m_dicRef = new List<T>();
		}

		public List<T> refList
		{
			get
			{
				return _m_dicRef;
			}
		}

		/// <summary>
		/// Appends to the rows already held and skips null entries; a null list does nothing.
		/// </summary>
		public void initData( List<T> _refSet)
		{
			if ( _refSet == null )
			{
				return;
			}

			for(int _i = 0;_i<_refSet.Count;++_i)
			{
				T _piece = _refSet[_i];
				if ( null == _piece )
					continue;
				_m_dicRef.Add(_piece );
			}
		}

		public T getRef( long _id )
		{
			for ( int _i = 0; _i < _m_dicRef.Count; ++_i )
			{
                var _refPiece = _m_dicRef[_i];
				if ( _refPiece._refId == _id )
				{
					return _m_dicRef[_i];
				}
			}
			return default(T);
		}

		public T getRef( Func<T,bool> _findFunc )
		{
			for ( int _i = 0; _i < _m_dicRef.Count; ++_i )
			{
				if ( _findFunc( _m_dicRef[_i]) )
				{
					return _m_dicRef[_i];
				}
			}
			return default(T);
		}

		/// <summary>
		/// A null action does nothing; otherwise the action is called on every row in insertion
		/// order.
		/// </summary>
		public void dealAllRef( Action<T> _action )
		{
			if ( _action == null )
			{
				return;
			}

			for ( int _i = 0; _i < _m_dicRef.Count; ++_i )
			{
				_action( _m_dicRef[_i] );
			}
		}
	}
}
