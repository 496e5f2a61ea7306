/*
 * Reads a one-record config table laid out as a title line followed by one name-tab-value line per
 * field, and hands its fields to a subclass. parseFromString turns those lines into a single
 * list-table row whose titles are the field names, loads it into a private BasicCSVRefdata, then
 * calls the subclass's _parseFromString, which reads fields through the protected getters. The
 * constructor's resource core, asset path and object name come back through the base class's
 * overrides to locate the table. The getters hold this table's values only after parseFromString
 * has loaded the row.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
	/// <summary>
	/// 通用配置表(单条记录)的基类: 第一行是标题行, 之后每行是"字段名\t值"。
	/// 子类在 _parseFromString 里用 getXXX 读出各字段。
	/// </summary>
	public abstract class CSVRefGeneralCore : _ATMGTextRefGeneralCore
	{
		/// <summary>
		/// The record read as one row of a list table, so the getters are those of BasicCSVRefdata.
		/// </summary>
		private class _GeneralRow : BasicCSVRefdata
		{
			/// <summary>
			/// A single record has no key, so its id is fixed at 0.
			/// </summary>
			public override long _refId { get { return 0; } }
			/// <summary>
			/// Nothing is read up front; fields are fetched by name through the read methods.
			/// </summary>
			protected override void _parseFromString( string _line ) {}

			public string readString( string _name, bool _canNull ) { return getString( _name, _canNull ); }
			public int readInt( string _name, bool _canNull ) { return getInt( _name, _canNull ); }
			public long readLong( string _name, bool _canNull ) { return getLong( _name, _canNull ); }
			public float readFloat( string _name, bool _canNull ) { return getFloat( _name, _canNull ); }
			public bool readBool( string _name, bool _canNull ) { return getBool( _name, _canNull ); }
			public List<T> readList<T>( string _name, bool _canNull ) { return getList<T>( _name, _canNull ); }
		}

		private RefdataResCore _m_rcResCore;
		private string _m_sAssetPath;
		private string _m_sObjName;
		private _GeneralRow _m_rRow = new _GeneralRow();

		protected CSVRefGeneralCore( RefdataResCore _resCore, string _assetPath, string _objName )
		{
			_m_rcResCore = _resCore;
			_m_sAssetPath = _assetPath;
			_m_sObjName = _objName;
		}

		protected override _AALResourceCore _resCore { get { return _m_rcResCore; } }
		protected override string _assetPath { get { return _m_sAssetPath; } }
		protected override string _objName { get { return _m_sObjName; } }

		protected abstract void _parseFromString();

		protected override void parseFromString( string _string )
		{
			List<string> _titleList = new List<string>();
			List<string> _valueList = new List<string>();
			// Row 0 is the title row, as in the list tables.
			string[] _lineArray = ( _string ?? "" ).Split( '\n' );
			for ( int _i = 1; _i < _lineArray.Length; ++_i )
			{
				string[] _cellArray = _lineArray[_i].Split( '\t' );
				// Lines with fewer than two tab cells, such as blank ones, are dropped, and any
				// cells after the second are ignored.
				if ( _cellArray.Length < 2 )
				{
					continue;
				}
				_titleList.Add( _cellArray[0] );
				_valueList.Add( _cellArray[1] );
			}
			// Example: "key\tvalue\nhp\t10\nname\tbow" gives titles [hp, name] and the row
			// "10\tbow", so hp and name are looked up by title as in a list table.
			_m_rRow.parseFromString( string.Join( "\t", _valueList ), _titleList.ToArray(), _m_sObjName );
			// The subclass hook runs only after the row is loaded, so its getters see this table's
			// values.
			_parseFromString();
		}

		protected string getString( string _name, bool _canNull = true ) { return _m_rRow.readString( _name, _canNull ); }
		protected int getInt( string _name, bool _canNull = true ) { return _m_rRow.readInt( _name, _canNull ); }
		protected long getLong( string _name, bool _canNull = true ) { return _m_rRow.readLong( _name, _canNull ); }
		protected float getFloat( string _name, bool _canNull = true ) { return _m_rRow.readFloat( _name, _canNull ); }
		protected bool getBool( string _name, bool _canNull = true ) { return _m_rRow.readBool( _name, _canNull ); }
		protected List<T> getList<T>( string _name, bool _canNull = true ) { return _m_rRow.readList<T>( _name, _canNull ); }

		// Rect is "x;y;width;height", Vector2 "x;y" and Vector3 "x;y;z", read as the patcher reads them.
		protected Rect getRect( string _name, bool _canNull = true )
		{
			// When the field gives null the result is the zero Rect; otherwise the patcher's
			// parser reads it, labelled "table.field".
			string _value = getString( _name, _canNull );
			return null == _value ? default(Rect) : _AHotFixTablePatcherBase<CSVRefGeneralCore>.GetRect( _value, _m_sObjName + "." + _name );
		}

		protected Vector2 getVector2( string _name, bool _canNull = true )
		{
			string _value = getString( _name, _canNull );
			return null == _value ? default(Vector2) : _AHotFixTablePatcherBase<CSVRefGeneralCore>.GetVector2( _value, _m_sObjName + "." + _name );
		}

		protected Vector3 getVector3( string _name, bool _canNull = true )
		{
			string _value = getString( _name, _canNull );
			return null == _value ? default(Vector3) : _AHotFixTablePatcherBase<CSVRefGeneralCore>.GetVector3( _value, _m_sObjName + "." + _name );
		}
	}
}
