/*
 * Loads a whole tab-separated table into a list of T. The base loader fetches the text asset named
 * by the bundle path and object name given to the constructor from the given resource core, and
 * parseStringToRefList turns that text into rows. The first line is the header, and each later
 * non-blank line becomes a new T parsed against it.
 */
using System;
using System.Collections.Generic;
using ALPackage;

namespace FENTEDOR.Hotfix
{
	/// <summary>
	/// 如果仅对基础的csv格式读取，请使用此类
	/// </summary>
	public class CSVRefListCore<T> : _ATMGTextRefListCore<T>
		where T : _IMGBasicParseStringRefObj,new()
	{

		private _AALResourceCore _m_rcResCore;
		private string _m_sAssetPath;
		private string _m_sObjName;


		public CSVRefListCore( _AALResourceCore _resCore, string _assetPath, string _objName )
		{
			_m_rcResCore = _resCore;
			_m_sAssetPath = _assetPath;
			_m_sObjName = _objName;
		}

		protected override _AALResourceCore _resCore
		{
			get
			{
				return _m_rcResCore;
			}
		}

		protected override string _assetPath
		{
			get
			{
				return _m_sAssetPath;
			}
		}

		protected override string _objName
		{
			get
			{
				return _m_sObjName;
			}
		}

		protected override List<T> parseStringToRefList( string _string )
		{
			// An empty asset yields an empty list, so the loader still calls its done callback,
			// just with no rows.
			if ( String.IsNullOrEmpty( _string ) )
			{
				Debug.LogError( "csv为空" );
				return new List<T>();
			}
			String[] _stringArray = _string.Split( '\n' );
			List<T> _resultList = new List<T>( _stringArray.Length );
			String[] _titleArray = null;
			for ( int _i = 0; _i < _stringArray.Length; ++_i )
			{
				if ( string.IsNullOrEmpty( _stringArray[_i] ) )
				{
					continue;
				}
				// Only index 0 is the header; if the first line is blank it is skipped, every row
				// then gets a null header, and each row is logged and left with default fields.
				if ( _i == 0 )
				{
					_titleArray = _stringArray[_i].Split( '\t' );
				}
				else
				{
					T _pieceRef = new T();
					// The row number is the split index, so the first data row reads as row 1 and
					// blank lines still count.
					_pieceRef.parseFromString( _stringArray[_i], _titleArray, string.Format("{0}表的第{1}行",_m_sObjName,_i) ); 
					_resultList.Add( _pieceRef );
				}
			}
			return _resultList;

		}
	}

}
