/*
 * Base for table rows read from tab-separated text. parseFromString pairs each tab-split cell of a
 * line with the header cell at the same index in a name-to-text map, then calls the subclass's
 * _parseFromString, which pulls typed values out of that map by column name through the protected
 * getters. The map is per-object state cleared on each parse, so the getters only mean something
 * during or after a parseFromString call on the same object. Bad or missing cells are logged and
 * turned into defaults rather than thrown.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Assertions.Must;

namespace FENTEDOR.Hotfix
{
	/// <summary>
	/// 基础ref类，用于解析csv格式的基础数值的，仅仅有id参数
	/// </summary>
	public abstract class BasicCSVRefdata : _IMGBasicParseStringRefObj
	{
		/// <summary>
		/// Column name to raw cell text for the row last parsed; keys are header cells as written,
		/// so lookups are case-sensitive.
		/// </summary>
		private Dictionary<string, string> _m_keyValueMap = new Dictionary<string, string>();
		/// <summary>
		/// Row label given by the caller, put in front of error messages; null when none is passed.
		/// </summary>
		private string _m_nowContextString;

		public abstract long _refId { get; }
		protected abstract void _parseFromString( string _line );

		public void parseFromString( string _line, string[] _titleArray,string _contextString=null )
		{
			_m_nowContextString = _contextString;

			// Without a header there are no column names, so the row is left unparsed and every
			// field keeps its default.
			if ( _titleArray == null )
			{
				Debug.LogError( string.Format( "{0}表没有标题行错误",GetType()) );
				return;
			}
			_m_keyValueMap.Clear();
			string[] _valueArray = _line.Split( '\t' );

			// More cells than headers is rejected, since the extra cells have no name, and
			// _parseFromString is then skipped; fewer is allowed, and the missing trailing columns
			// just read as absent. Example: headers id, level, name with line "5\t1" maps id and
			// level only.
			if ( _valueArray.Length > _titleArray.Length )
			{
				Debug.LogError( string.Format("{0}表格式错误",GetType()) );
				return;
			}
			for ( int _i = 0; _i < _valueArray.Length; ++_i )
			{
				// Dictionary.Add throws if the header holds the same name twice.
				_m_keyValueMap.Add( _titleArray[_i], _valueArray[_i] );
			}
			_parseFromString( _line );
		}

		


		//Get Value
		protected string getString( string _name, bool _canNull = true )
		{
			// Gives the cell text, or null when the column is absent; _canNull false only adds a
			// log line, the result is null either way.
			string _result;
			if ( false == _m_keyValueMap.TryGetValue( _name, out _result ) )
			{
				if ( false == _canNull )
				{
					Debug.LogError(_m_nowContextString + "\t字段不存在" + _name );
				}
			}
			return _result;
		}

		/// <summary>
		/// Same lookup, but also reports whether the column exists, so callers can tell an absent
		/// column from an empty cell.
		/// </summary>
		protected string getString( string _name,out bool _isExist, bool _canNull = true )
		{
			string _result;
			if ( false == _m_keyValueMap.TryGetValue( _name, out _result ) )
			{
				if ( false == _canNull )
				{
					Debug.LogError(_m_nowContextString + "\t字段不存在" + _name );
				}
				_isExist = false;
			}
			else
			{
				_isExist = true;
			}
			return _result;
		}
		protected int getInt( string _name, bool _canNull = true )
		{
			bool _isExist;
			string _intString = getString( _name,out _isExist, _canNull );
			
			// An absent column and an empty cell both give 0; with _canNull false only the
			// empty-cell case is logged here, because getString already logged the absent one.
			if ( string.IsNullOrEmpty( _intString ))
			{
				if ( false == _canNull &&_isExist )
				{
					Debug.LogError( _m_nowContextString + "\t字段" + _name + "为空" );
				}
				return 0;
			}

			int _id;
			// On failure TryParse leaves _id at 0, so text such as "12a" is logged and read as 0.
			if ( false == int.TryParse( _intString, out _id ) )
			{
				Debug.LogError( "表\"" + GetType().FullName + "\"：" + _m_nowContextString + "\t数据填写错误: " + _name + ",填的" + _intString + "不是int"  );
			}
			return _id;
		}

		protected long getLong( string _name, bool _canNull = true )
		{
			bool _isExist;
			string _intString = getString( _name,out _isExist, _canNull );

			if ( string.IsNullOrEmpty( _intString ) )
			{
				if ( false == _canNull&&_isExist )
				{
					Debug.LogError( _m_nowContextString+ "\t字段" + _name + "为空" );
				}
				return 0;
			}

			long _id;
			// Same rules as getInt over the long range; "abc" is logged and read as 0.
			if ( false == long.TryParse( _intString, out _id ))
			{
				Debug.LogError("表\"" + GetType().FullName + "\"：" + _m_nowContextString+ "\t数据填写错误: " + _name + ",填的" + _intString + "不是long" );
			}
			return _id;
		}

		protected bool getBool( string _name,bool _canNull = true )
		{
			bool _isExist;
			string _boolString = getString( _name,out _isExist,_canNull );

			if ( string.IsNullOrEmpty( _boolString ) )
			{
				if ( false == _canNull && _isExist )
				{
					Debug.LogError( _m_nowContextString + "\t字段" + _name + "为空" );
				}
				return false;
			}

			bool _result;
			// bool.TryParse takes only "true" or "false" in any letter case; "1" or "yes" is
			// logged and read as false.
			if ( false == bool.TryParse( _boolString, out _result ) )
			{
				Debug.LogError( "表\"" + GetType().FullName + "\"：" + _m_nowContextString + "\t数据填写错误: " + _name + ",填的" + _boolString + "不是bool" );
			}
			return _result;

		}

		protected float getFloat( string _name, bool _canNull=true )
		{
			bool _isExist;
			string _floatString = getString( _name,out _isExist, _canNull );

			if ( string.IsNullOrEmpty( _floatString ) )
			{
				if ( false == _canNull && _isExist )
				{
					Debug.LogError( _m_nowContextString + "\t字段" + _name + "为空" );
				}
				return 0.0F;
			}

			float _result;
			// InvariantCulture makes "1.5" read the same on any device locale; NumberStyles.Number
			// allows a sign, a decimal point and thousands separators, but not an exponent.
			if ( false == float.TryParse( _floatString, System.Globalization.NumberStyles.Number,
				    System.Globalization.CultureInfo.InvariantCulture, out _result ) )
			{
				Debug.LogError( "表\"" + GetType().FullName + "\"：" + _m_nowContextString+ "\t数据填写错误: " + _name + ",填的" + _floatString + "不是float" );
			}
			return _result;
		}




		protected List<T> getList<T>( string _name, bool _canNull = true )
		{
			List<T> _resultList = new List<T>();
			bool _isExist;
			string _string = getString( _name,out _isExist, _canNull );

			if ( string.IsNullOrEmpty( _string ) )
			{
				if ( false == _canNull && _isExist )
				{
					Debug.LogError( _m_nowContextString + "\t字段" + _name + "为空" );
				}
				return _resultList;
			}
			// Both ';' and ':' split items, so "1;2:3" gives [1,2,3] for getList<int>; "1;;2"
			// gives [1,0,2], since ParseValue turns the empty piece into the type's default, while
			// a piece that fails to parse is logged and left out.
			string[] _stringArray = _string.Split( ';',':' );
			foreach ( string _pieceDataString in _stringArray )
			{
				object _value = ParseValue( _pieceDataString, typeof(T) );
				if ( null == _value )
				{
					Debug.LogError( "表\"" + GetType().FullName + "\"：" + _name + "的" + _m_nowContextString+ "\t数据填写错误: " + _pieceDataString );
					continue;
				}
				_resultList.Add( (T)_value );
			}
			return _resultList;
		}



		protected TEnum GetEnum<TEnum>( string key, bool _canEmpty = true )
		{
			string _result = "";
			// The key is lower-cased before lookup, so only columns whose header is written in
			// lower case can be found.
			if ( false == _m_keyValueMap.TryGetValue( key.ToLower(), out _result ) )
			{
				Debug.LogError( string.Format( "表\"{0}\"：{1}列数据填写错误: {2}", GetType().FullName, key, _result ) );
				return (TEnum)Activator.CreateInstance( typeof(TEnum) );
			}
			if ( _result == string.Empty || _result == "" )
			{
				if ( _canEmpty == false )
				{
					Debug.LogError( string.Format( "表\"{0}\"：{1}列数据填写错误: {2}", GetType().FullName, key, _result ) );
				}
				return (TEnum)Activator.CreateInstance( typeof(TEnum) );
			}
			try
			{
				// Parsing ignores case and surrounding spaces; any failure falls to the catch and
				// gives the enum's zero value.
				return (TEnum)Enum.Parse( typeof(TEnum), _result.Trim(), true );
			}
			catch
			{
				Debug.LogError( string.Format( "表\"{0}\"：{1}列数据填写错误: {2}", GetType().FullName, key, _result ) );
				return (TEnum)Activator.CreateInstance( typeof(TEnum) );
			}
		}

		/// <summary>
		/// Turns one list piece into a boxed value of the given type, or null when the type is
		/// unhandled or parsing throws; only string, float, int, bool and long are handled.
		/// </summary>
		protected static object ParseValue( string _value, Type _type )
		{
			try
			{
				// Checked before Trim, so a piece of only spaces skips this branch; int and float
				// then hit their own empty check and give 0, while bool and long throw and give
				// null.
				if ( _value.Equals( string.Empty ) )
				{
					if ( typeof(string) == _type )
					{
						return "";
					}
					return Activator.CreateInstance( _type, true );
				}

				_value = _value.Trim();
				// Because null is returned, getList of an enum type logs every piece and comes
				// back empty; single enum cells go through GetEnum instead.
				if ( _type.IsEnum )
				{
					Debug.LogError( "热更工程里不能直接解析枚举" );
					return null;
				}
				if ( typeof(string) == _type )
				{
					return _value;
				}
				else if ( typeof(float) == _type )
				{
					if ( _value == "0" || _value == "" || _value == string.Empty )
					{
						return 0.0F;
					}

					return float.Parse( _value, System.Globalization.CultureInfo.InvariantCulture );
				}
				else if ( typeof(int) == _type )
				{
					if ( _value == "" )
					{
						return 0;
					}
					return int.Parse( _value );
				}
				else if ( typeof(bool) == _type )
				{
					return bool.Parse( _value );
				}
				else if ( typeof(long) == _type )
				{
					return long.Parse( _value );
				}
			}
			catch ( Exception _e )
			{
				Debug.LogError( "ParseValue type:" + _type.ToString() + ", value:" + _value + ", failed: " + _e.Message );
			}
			return null;
		}
	}
}
