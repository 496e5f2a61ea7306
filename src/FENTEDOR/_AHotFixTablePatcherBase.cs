/*
 * Reads tab-separated text and writes its values into the public fields of ref objects through
 * reflection. patchTable runs in one of two modes chosen by isGeneral. In general mode, key/value
 * rows are written into the single object returned by ensureRefObj(null). In table mode, a header
 * row names the columns, and each following row becomes a column-to-value dictionary that
 * ensureRefObj turns into the object to fill. AutoReadField converts one text cell into a field's
 * type. It uses ParseValue for built-in types and, for other types, the type's own
 * MakeArrayFromString, MakeListFromString or ParseFromString. Subclasses supply the table name,
 * the server-only key filter and the object lookup, and can react to the patched rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using ALPackage;
using UnityEngine;

namespace FENTEDOR
{
    /// <summary>
    /// T is the ref object type. Its public fields are matched by name against column names or
    /// general keys.
    /// </summary>
    public abstract class _AHotFixTablePatcherBase<T> : _IHotTablePatcher
    {
        /// <summary>
        /// In table mode this receives the row dictionary, with lower-cased, trimmed column names
        /// mapped to trimmed cell text, and returns the object to fill. Returning null counts the
        /// row as failed and skips it. In general mode it is called once with null.
        /// </summary>
        protected abstract T ensureRefObj(Dictionary<string, string> _line);

        public abstract int getOrder();

        public abstract string getTableName();
        
        /// <summary>
        /// Returning true for a column name or general key skips that value, so it is never written
        /// to any field.
        /// </summary>
        public abstract bool onlyServerUseLine(string _key);

        /// <summary>
        /// Called once at the end of table mode with every object that got through field filling,
        /// in row order. General mode never calls it.
        /// </summary>
        protected virtual void onLinesUpdatedOver(List<T> patchedLines)
        {
            
        }

        /// <summary>
        /// Returns true when at least one row or key succeeded, or when nothing failed. For
        /// example, 0 succeeded and 0 failed gives true, so an empty table passes. 0 succeeded and
        /// 2 failed gives false.
        /// </summary>
        public bool patchTable(TextReader _readStream)
        {
            if (_readStream == null)
            {
                Debug.LogError("_readStream is null");
                return false;
            }
            int failedCount = 0;
            int succeededCount = 0;
            if (isGeneral())
            {
                // One leading line is skipped before the key/value pairs are read.
                Dictionary<string, string> generalDic = this.readGeneralDic(getTableName(), _readStream, 1);
                // If this returns null, AutoReadField rejects every key, so each key is counted as
                // a failure.
                T refObj = ensureRefObj(null);
                Type type = typeof(T);
                type.GetFields();
                foreach (KeyValuePair<string, string> pair in generalDic)
                {
                    // Keys are passed to GetField exactly as written, and GetField is
                    // case-sensitive. Table mode, by contrast, lower-cases column names.
                    if (!string.IsNullOrEmpty(pair.Key) && !onlyServerUseLine(pair.Key))
                    {
                        FieldInfo field = type.GetField(pair.Key);
                        // A key with no matching public field is ignored and counted neither as
                        // success nor as failure.
                        if (!(null == field))
                        {
                            string errMsg = "";
                            if (!AutoReadField(field, refObj, pair.Value, errMsg))
                            {
                                failedCount++;
                                UnityEngine.Debug.LogError(string.Concat(new string[]
                                {
                                    "类： ",
                                    type.Name,
                                    " 的变量： ",
                                    field.Name,
                                    " 读取数据:",
                                    pair.Value,
                                    "失败: ",
                                    errMsg
                                }));
                            }
                            else
                            {
                                succeededCount++;
                            }
                        }
                    }
                }
            }
            else
            {
                List<T> patchedLines = new List<T>();
                // The first line must be the header. Each tab-separated cell names one column, in
                // order.
                string[] headerFields = _readStream.ReadLine().Split(new char[]
                {
                    '\t'
                });
                if (headerFields.Length == 0)
                {
                    UnityEngine.Debug.LogError(string.Format("ParseTable {0} fieldCnt <= 0, fieldLine:{1}", getTableName(), 0));
                    return false;
                }
                Type type = typeof(T);
                string[] fieldNames = new string[headerFields.Length];
                for (int j = 0; j < headerFields.Length; j++)
                {
                    // Names are trimmed and lower-cased while GetField stays case-sensitive, so
                    // only fields of T whose names are entirely lower case can receive table
                    // values.
                    fieldNames[j] = headerFields[j].Trim().ToLower();
                }
                // One dictionary is reused for every row and cleared before it is refilled.
                Dictionary<string, string> lineValues = new Dictionary<string, string>();
                int lineNo = 0;
                string line;
                for (;;)
                {
                    line = _readStream.ReadLine();
                    if (line == null)
                    {
                        break;
                    }
                    // lineNo counts lines after the header, blank lines included, starting at 1.
                    lineNo++;
                    // Blank lines are skipped and affect neither counter.
                    if (!string.IsNullOrEmpty(line))
                    {
                        int errorCount = 0;
                        int readCount = 0;
                        try
                        {
                            string[] values = line.Split(new char[]
                            {
                                '\t'
                            });
                            // A row with more cells than header columns is logged and skipped. It
                            // counts neither as success nor as failure and is not passed to
                            // ensureRefObj.
                            if (fieldNames.Length < values.Length)
                            {
                                UnityEngine.Debug.LogError(string.Format("ParseTable {0} line:{1} filed lenth:{2} < content length:{3} ", new object[]
                                {
                                    getTableName(),
                                    lineNo,
                                    fieldNames.Length,
                                    values.Length
                                }));
                                continue;
                            }
                            lineValues.Clear();
                            // Missing trailing cells become empty strings, which ParseValue turns
                            // into defaults for basic types. For example, header "id name count"
                            // with row "5\tsword" gives count = "", which becomes 0 for an int
                            // field.
                            for (int i = 0; i < fieldNames.Length; i++)
                            {
                                if (values.Length > i)
                                {
                                    lineValues[fieldNames[i]] = values[i].Trim();
                                }
                                else
                                {
                                    lineValues[fieldNames[i]] = "";
                                }
                            }
                        }
                        catch (Exception parseEx)
                        {
                            errorCount++;
                            UnityEngine.Debug.LogError(string.Format("类： {0} 的[{1}]行数据[{2}]解析出错: ", type.Name, lineNo, line) + parseEx);
                        }
                        try
                        {
                            // The object may be an existing one found through the row's values or
                            // a new one. Either way, only the columns present in this table are
                            // overwritten.
                            T lineObj = this.ensureRefObj(lineValues);
                            // A null object counts the row as failed, and the row is left out of
                            // patchedLines.
                            if (lineObj == null)
                            {
                                failedCount++;
                                UnityEngine.Debug.LogError(string.Concat(new string[]
                                {
                                    "类： ",
                                    type.Name,
                                    "无法找到或创建对象,行数据：",
                                    line
                                }));
                                continue;
                            }
                            type.GetFields();
                            using (Dictionary<string, string>.Enumerator enumerator = lineValues.GetEnumerator())
                            {
                                while (enumerator.MoveNext())
                                {
                                    KeyValuePair<string, string> pair = enumerator.Current;
                                    // Columns whose names start with '#' are skipped, as are
                                    // columns the subclass marks as server-only.
                                    if (!pair.Key.Trim().StartsWith("#") && !onlyServerUseLine(pair.Key))
                                    {
                                        try
                                        {
                                            FieldInfo field = type.GetField(pair.Key);
                                            // A column without a matching public field counts as
                                            // an error for this row but does not stop the
                                            // remaining columns.
                                            if (null == field)
                                            {
                                                errorCount++;
                                                continue;
                                            }
                                            string errMsg = "";
                                            if (!AutoReadField(field, lineObj, pair.Value, errMsg))
                                            {
                                                errorCount++;
                                                UnityEngine.Debug.LogError(string.Concat(new string[]
                                                {
                                                    "类： ",
                                                    type.Name,
                                                    " 的变量： ",
                                                    field.Name,
                                                    " 读取数据:",
                                                    pair.Value,
                                                    "失败"
                                                }));
                                                continue;
                                            }
                                            readCount++;
                                            continue;
                                        }
                                        catch (Exception fieldEx)
                                        {
                                            errorCount++;
                                            UnityEngine.Debug.LogError(string.Concat(new object[]
                                            {
                                                "类： ",
                                                type.Name,
                                                " 的变量： ",
                                                pair.Key,
                                                " 读取数据:",
                                                pair.Value,
                                                "失败: ",
                                                fieldEx
                                            }));
                                            continue;
                                        }
                                    }
                                }
                            }
                            // The object is added even when some of its fields failed. Only a null
                            // object or an exception escaping the loop keeps it out.
                            patchedLines.Add(lineObj);
                        }
                        catch (Exception lineEx)
                        {
                            errorCount++;
                            UnityEngine.Debug.LogError(string.Format("类： {0} 的[{1}]行数据[{2}]出错: ", type.Name, lineNo, line) + lineEx);
                        }
                        // A row counts as failed only when at most one field was read and at least
                        // one error occurred. For example, 5 read with 1 error counts as success,
                        // while 1 read with 1 error counts as failure. A row with no readable
                        // columns and no errors also counts as success.
                        if (readCount <= 1 && errorCount > 0)
                        {
                            failedCount++;
                        }
                        else
                        {
                            succeededCount++;
                        }
                    }
                }
                this.onLinesUpdatedOver(patchedLines);
            }
            return succeededCount > 0 || failedCount <= 0;
        }
        /// <summary>
        /// Skips _contentBeginLine lines, then takes the first two tab-separated cells of each
        /// non-empty line as key and value. Extra cells are ignored, and lines with fewer than two
        /// cells are dropped. A repeated key makes Dictionary.Add throw ArgumentException, which
        /// patchTable does not catch. A null stream gives null.
        /// </summary>
        protected Dictionary<string, string> readGeneralDic(string _tableName, TextReader _readStream, int _contentBeginLine)
        {
            if (_readStream == null)
            {
                return null;
            }
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            for (int i = 0; i < _contentBeginLine; i++)
            {
                _readStream.ReadLine();
            }
            string text;
            while ((text = _readStream.ReadLine()) != null)
            {
                if (!string.IsNullOrEmpty(text))
                {
                    string[] parts = text.Split(new char[]
                    {
                        '\t'
                    });
                    if (parts.Length >= 2)
                    {
                        dictionary.Add(parts[0], parts[1]);
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Returns true both when the field was written and when it was deliberately left alone.
        /// Returns false only when the text cannot be converted. It relies on ParseValue for
        /// built-in types and on the type's own string-parsing methods for the rest.
        /// </summary>
        public static bool AutoReadField(FieldInfo _fieldInfo, object _obj, string _value, string _errMsg = "")
        {
            if (null == _fieldInfo || _obj == null)
            {
                return false;
            }
            // Only the first ALAutoExportVariableAttr declared directly on the field is
            // considered.
            object[] customAttributes = _fieldInfo.GetCustomAttributes(typeof(ALAutoExportVariableAttr), false);
            ALAutoExportVariableAttr exportAttr = null;
            if (customAttributes.Length > 0)
            {
                exportAttr = (ALAutoExportVariableAttr)customAttributes[0];
            }
            // A field marked ignoreReading keeps its current value and is reported as read.
            if (exportAttr != null && exportAttr.ignoreReading)
            {
                return true;
            }
            string valueText = _value;
            if (valueText == null)
            {
                valueText = string.Empty;
            }
            // The literal "null", in any letter case and with surrounding spaces, keeps the
            // field's current value and reports success.
            if (valueText.Trim().ToLower() == "null")
            {
                return true;
            }
            // Handles arrays, List<> and types deriving from List<>, because
            // HasImplementedRawGeneric walks the base types.
            if (_fieldInfo.FieldType.IsArray || HasImplementedRawGeneric(_fieldInfo.FieldType, C_T_List))
            {
                Type elementType = null;
                if (_fieldInfo.FieldType.IsArray)
                {
                    elementType = _fieldInfo.FieldType.GetElementType();
                }
                else
                {
                    // For list types, the element type is taken from the field type's own first
                    // generic argument.
                    elementType = _fieldInfo.FieldType.GetGenericArguments()[0];
                }
                object customValue;
                // An element type that provides MakeArrayFromString parses the whole cell itself.
                // A null result leaves the field untouched and still returns true.
                if (_fieldInfo.FieldType.IsArray && readCustomFieldArray(elementType, valueText, out customValue, _errMsg))
                {
                    if (customValue != null)
                    {
                        _fieldInfo.SetValue(_obj, customValue);
                    }
                    return true;
                }
                // Same as the array case, using MakeListFromString for list fields.
                if (HasImplementedRawGeneric(_fieldInfo.FieldType, C_T_List) && readCustomFieldList(elementType, valueText, out customValue, _errMsg))
                {
                    if (customValue != null)
                    {
                        _fieldInfo.SetValue(_obj, customValue);
                    }
                    return true;
                }
                // An empty or whitespace-only cell leaves an array or list field unchanged and
                // reports success.
                if (!valueText.Trim().Equals(""))
                {
                    // Both ';' and ':' separate elements. For example, "1;2:3" becomes three
                    // elements, 1, 2 and 3.
                    string[] parts = valueText.Split(new char[]
                    {
                        ';',
                        ':'
                    });
                    Array values = Array.CreateInstance(elementType, parts.Length);
                    for (int i = 0; i < parts.Length; i++)
                    {
                        string part = parts[i];
                        if (part != null)
                        {
                            object itemValue = null;
                            bool parsed = false;
                            // Each element tries ParseValue first. If that fails and the element
                            // type is not primitive, a new instance is filled through its
                            // ParseFromString. Primitive types without a ParseValue branch, such
                            // as short or byte, therefore always fail.
                            if (!ParseValue(part, elementType, ref itemValue, _fieldInfo.Name, _errMsg))
                            {
                                if (elementType.IsPrimitive)
                                {
                                    parsed = false;
                                }
                                else
                                {
                                    itemValue = Activator.CreateInstance(elementType, true);
                                    parsed = readCustomSingleFieldValue(elementType, itemValue, part, _errMsg);
                                }
                            }
                            else
                            {
                                parsed = true;
                            }
                            if (!parsed)
                            {
                                UnityEngine.Debug.LogError(string.Concat(new string[]
                                {
                                    "类： ",
                                    _obj.GetType().Name,
                                    " 的变量： ",
                                    _fieldInfo.Name,
                                    " 读取失败: ",
                                    _errMsg
                                }));
                                // The first element that fails stops the whole field. Nothing is
                                // written and false is returned.
                                return false;
                            }
                            values.SetValue(itemValue, i);
                        }
                    }
                    if (_fieldInfo.FieldType.IsArray)
                    {
                        _fieldInfo.SetValue(_obj, values);
                    }
                    else
                    {
                        // List fields get a fresh instance of the field's own type, filled with
                        // AddRange from the parsed array.
                        object list = Activator.CreateInstance(_fieldInfo.FieldType, true);
                        MethodInfo method = _fieldInfo.FieldType.GetMethod("AddRange");
                        object[] parameters = new object[]
                        {
                            values
                        };
                        method.Invoke(list, parameters);
                        _fieldInfo.SetValue(_obj, list);
                    }
                }
                return true;
            }
            Type fieldType = _fieldInfo.FieldType;
            object parsedValue = null;
            // Scalar fields go through ParseValue first. When it returns a null value, the field
            // keeps its current value and the call still reports success.
            if (ParseValue(valueText, fieldType, ref parsedValue, _fieldInfo.Name, _errMsg))
            {
                if (parsedValue != null)
                {
                    _fieldInfo.SetValue(_obj, parsedValue);
                }
                return true;
            }
            // A primitive that ParseValue rejects, such as "abc" for an int, fails with no further
            // fallback.
            if (_fieldInfo.FieldType.IsPrimitive)
            {
                return false;
            }
            // Other types are created with non-public constructors allowed and then filled by
            // their ParseFromString method.
            object customObj = Activator.CreateInstance(_fieldInfo.FieldType, true);
            if (!readCustomSingleFieldValue(_fieldInfo.FieldType, customObj, valueText, _errMsg))
            {
                return false;
            }
            _fieldInfo.SetValue(_obj, customObj);
            return true;
        }

        /// <summary>
        /// Tests whether _judgeType implements _basicType as a raw generic. It checks interfaces
        /// first, then the type and each of its base types up to object. For example,
        /// List&lt;int&gt; against List&lt;&gt; matches through the base-type walk, because the
        /// generic definition of List&lt;int&gt; is List&lt;&gt;.
        /// </summary>
        public static bool HasImplementedRawGeneric(Type _judgeType, Type _basicType)
        {
            if (_judgeType == null)
            {
                throw new ArgumentNullException(_judgeType.Name);
            }
            if (_basicType == null)
            {
                throw new ArgumentNullException(_basicType.Name);
            }
            bool found = false;
            Type[] interfaces = _judgeType.GetInterfaces();
            for (int i = 0; i < interfaces.Length; i++)
            {
                if (_isTheRawGenericType(_basicType, interfaces[i]))
                {
                    found = true;
                    break;
                }
            }
            if (found)
            {
                return true;
            }
            while (_judgeType != null && _judgeType != typeof(object))
            {
                if (_isTheRawGenericType(_basicType, _judgeType))
                {
                    return true;
                }
                _judgeType = _judgeType.BaseType;
            }
            return false;
        }

        protected static bool _isTheRawGenericType(Type generic, Type test)
        {
            // A generic test type is compared by its generic definition, and any other type is
            // compared as it is.
            return generic == (test.IsGenericType ? test.GetGenericTypeDefinition() : test);
        }

        /// <summary>
        /// Converts text to _type and stores the result in _obj. Returns false for types it has no
        /// branch for, and for any parse exception, which is logged instead of thrown.
        /// </summary>
        public static bool ParseValue(string _value, Type _type, ref object _obj, string _fieldName, string _errMsg = "")
        {
            try
            {
                // Only the exact empty string reaches this branch. Whitespace-only text goes to
                // the trimmed branch below, where bool.Parse("") throws and the call returns
                // false.
                if (_value.Equals(string.Empty))
                {
                    if (_type == C_T_String)
                    {
                        _obj = "";
                        return true;
                    }
                    if (_type == C_T_Float)
                    {
                        _obj = 0f;
                        return true;
                    }
                    if (_type == C_T_Int)
                    {
                        _obj = 0;
                        return true;
                    }
                    if (_type == C_T_Bool)
                    {
                        _obj = false;
                        return true;
                    }
                    if (_type == C_T_Long)
                    {
                        _obj = 0L;
                        return true;
                    }
                    return false;
                }
                else
                {
                    _value = _value.Trim();
                    if (_type.IsEnum)
                    {
                        // Enum names are matched case-insensitively.
                        _obj = Enum.Parse(_type, _value, true);
                        return true;
                    }
                    if (_type == C_T_String)
                    {
                        _obj = _value;
                        return true;
                    }
                    if (_type == C_T_Float)
                    {
                        if (_value == "0" || _value == "" || _value == string.Empty)
                        {
                            _obj = 0f;
                        }
                        else
                        {
                            // The invariant culture makes "1.5" parse the same way whatever the
                            // device locale is.
                            _obj = float.Parse(_value, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        return true;
                    }
                    if (_type == C_T_Int)
                    {
                        if (_value == "")
                        {
                            _obj = 0;
                        }
                        else
                        {
                            _obj = int.Parse(_value);
                        }
                        return true;
                    }
                    if (_type == C_T_Bool)
                    {
                        // bool.Parse accepts only "true" or "false", in any case. For example, "1"
                        // throws and the call returns false.
                        _obj = bool.Parse(_value);
                        return true;
                    }
                    if (_type == C_T_Long)
                    {
                        _obj = long.Parse(_value);
                        return true;
                    }
                    if (_type == C_T_Rect)
                    {
                        _obj = GetRect(_value, _errMsg);
                        return true;
                    }
                    if (_type == C_T_Vector2)
                    {
                        _obj = GetVector2(_value, _errMsg);
                        return true;
                    }
                    if (_type == C_T_Vector3)
                    {
                        _obj = GetVector3(_value, _errMsg);
                        return true;
                    }
                    if (_type == C_T_Vector2Int)
                    {
                        _obj = GetVector2Int(_value, _errMsg);
                        return true;
                    }
                    if (_type == C_T_Vector3Int)
                    {
                        _obj = GetVector3Int(_value, _errMsg);
                        return true;
                    }
                    if (_type == C_T_Color)
                    {
                        _obj = GetColor(_value);
                        return true;
                    }
                    if (_type == C_T_VarialbeGroup)
                    {
                        // Variable and condition groups are built and calculated by their own
                        // readers, which receive the field name.
                        _obj = FENTEDOR.PlayerVariableGroupObj.readVariableGroupAndCalculate(_value, _fieldName);
                        return true;
                    }
                    if (_type == C_T_ConditonGroup)
                    {
                        _obj = FENTEDOR.PlayerConditionGroupObj.readConditionGroupListAndCalculate(_value, _fieldName);
                        return true;
                    }
                    // Returning false for an unknown type lets AutoReadField fall back to the
                    // type's ParseFromString.
                    return false;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(string.Format("ParseValue type:{0}, value:{1}, failed: {2}", _type.ToString(), _value, ex.ToString()));
                return false;
            }
        }

        /// <summary>
        /// Looks for an instance MakeArrayFromString on the element type and, if one exists,
        /// creates a throwaway instance to call it on. Otherwise it looks for a static method.
        /// Returns false only when neither exists. If the method throws, the error is logged and
        /// true is returned with a null array, so the caller leaves the field unchanged.
        /// </summary>
        public static bool readCustomFieldArray(Type _singleType, string _value, out object _returnArray, string _errMsg = "")
        {
            object returnObj = null;
            MethodInfo method = _singleType.GetMethod("MakeArrayFromString", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            if (null != method)
            {
                returnObj = Activator.CreateInstance(_singleType, true);
            }
            else
            {
                method = _singleType.GetMethod("MakeArrayFromString", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            }

            if (null == method)
            {
                _returnArray = null;
                return false;
            }

            try
            {
                _returnArray = method.Invoke(returnObj, new object[]
                {
                    _value
                });
            }
            catch (Exception ex)
            {
                Debug.LogError(string.Format("{0} 读取{1}类型时，readCustomFieldArray发生错误：【{2}】\n{3}", _errMsg, _singleType.Name, _value, ex));
                _returnArray = null;
            }
            return true;
        }

        /// <summary>
        /// Works the same way as readCustomFieldArray, using MakeListFromString.
        /// </summary>
        public static bool readCustomFieldList(Type _singleType, string _value, out object _returnList, string _errMsg = "")
        {
            object returnObj = null;
            MethodInfo method = _singleType.GetMethod("MakeListFromString", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            if (null != method)
            {
                returnObj = Activator.CreateInstance(_singleType, true);
            }
            else
            {
                method = _singleType.GetMethod("MakeListFromString", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            }

            if (null == method)
            {
                _returnList = null;
                return false;
            }

            try
            {
                _returnList = method.Invoke(returnObj, new object[]
                {
                    _value
                });
            }
            catch (Exception ex)
            {
                Debug.LogError(string.Format("{0} 读取{1}类型时，readCustomFieldList发生错误：【{2}】\n{3}", _errMsg, _singleType.Name, _value, ex));
                _returnList = null;
            }
            return true;
        }
        /// <summary>
        /// Requires a public ParseFromString(string) on the type and invokes it on _obj. Returns
        /// false only when that method is missing. An exception inside it is logged and still
        /// yields true, so the partly filled object is stored.
        /// </summary>
        public static bool readCustomSingleFieldValue(Type _singleType, object _obj, string _value, string _errMsg = "")
        {
            MethodInfo method = _singleType.GetMethod("ParseFromString", _AHotFixTablePatcherBase<T>._g_arrParseArg);
            if (null == method)
            {
                UnityEngine.Debug.LogError("类： " + _singleType.Name + " 没有实现ParseFromString函数");
                return false;
            }
            try
            {
                method.Invoke(_obj, new object[]
                {
                    _value
                });
            }
            catch (Exception ex)
            {
                Debug.LogError(string.Format("{0} 读取{1}类型时，readCustomSingleFieldValue发生错误：【{2}】\n{3}", _errMsg, _singleType.Name, _value, ex));
            }
            return true;
        }
        /// <summary>
        /// Empty text gives (0,0). Fewer than two ';' or ':' parts logs an error and returns (0,0),
        /// and extra parts are ignored. For example, "1.5;2" gives (1.5, 2).
        /// </summary>
        public static Vector2 GetVector2(string _str, string _errMsg = "")
        {
            Vector2 result = default(Vector2);
            if (!_str.Trim().Equals(""))
            {
                string[] parts = _str.Split(new char[]
                {
                    ';',
                    ':'
                });
                if (parts.Length < 2)
                {
                    Debug.LogError(string.Format("{0}数据填写错误，格式 [x;y] : {1}", _errMsg, _str));
                    return result;
                }
                result.Set(float.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
            }
            return result;
        }
        /// <summary>
        /// Needs at least three ';' or ':' separated parts, otherwise it logs an error and returns
        /// the zero vector.
        /// </summary>
        public static Vector3 GetVector3(string _str,string _errMsg = "")
        {
            Vector3 result = default(Vector3);
            if (!_str.Trim().Equals(""))
            {
                string[] parts = _str.Split(new char[]
                {
                    ';',
                    ':'
                });
                if (parts.Length < 3)
                {
                    Debug.LogError(string.Format("{0}数据填写错误，格式 [x;y:z] : {1}", _errMsg, _str));
                    return result;
                }
                result.Set(ALCommon.ParseFloat(parts[0]), ALCommon.ParseFloat(parts[1]), ALCommon.ParseFloat(parts[2]));
            }
            return result;
        }

        /// <summary>
        /// Works like GetVector2, but reads the two parts as integers through ALCommon.ParseInt.
        /// </summary>
        public static Vector2Int GetVector2Int(string _str, string _errMsg = "")
        {
            Vector2Int result = default(Vector2Int);
            if (!_str.Trim().Equals(""))
            {
                string[] parts = _str.Split(new char[]
                {
                    ';',
                    ':'
                });
                if (parts.Length < 2)
                {
                    Debug.LogError(string.Format("{0}数据填写错误，格式 [x;y] : {1}", _errMsg, _str));
                    return result;
                }
                result.Set(ALCommon.ParseInt(parts[0]), ALCommon.ParseInt(parts[1]));
                return result;
            }
            return result;
        }

        /// <summary>
        /// Works like GetVector3, but reads the three parts as integers.
        /// </summary>
        public static Vector3Int GetVector3Int(string _str, string _errMsg = "")
        {
            Vector3Int result = default(Vector3Int);
            if (!_str.Trim().Equals(""))
            {
                string[] parts = _str.Split(new char[]
                {
                    ';',
                    ':'
                });
                if (parts.Length < 3)
                {
                    Debug.LogError(string.Format("{0}数据填写错误，格式 [x;y:z] : {1}", _errMsg, _str));
                    return result;
                }
                result.Set(ALCommon.ParseInt(parts[0]), ALCommon.ParseInt(parts[1]), ALCommon.ParseInt(parts[2]));
            }
            return result;
        }

        /// <summary>
        /// The parts are read in the order x, y, width and height, and at least four are needed.
        /// Number parse failures throw and are caught by ParseValue.
        /// </summary>
        public static Rect GetRect(string _str, string _errMsg = "")
        {
            Rect result = default(Rect);
            if (!_str.Trim().Equals(""))
            {
                string[] parts = _str.Split(new char[]
                {
                    ';',
                    ':'
                });
                if (parts.Length < 4)
                {
                    Debug.LogError(string.Format("{0}数据填写错误，格式 [x;y;width;height] : {1}", _errMsg, _str));
                    return result;
                }
                result.Set(float.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(parts[3], System.Globalization.CultureInfo.InvariantCulture));
            }
            return result;
        }

        /// <summary>
        /// Expects at least eight hex digits in RRGGBBAA order and scales each channel by 255. For
        /// example, "FF8000FF" gives r=1, g≈0.502, b=0, a=1. A shorter string such as "FF8000"
        /// makes Substring throw, and ParseValue then reports failure.
        /// </summary>
        public static Color GetColor(string _str)
        {
            byte red = byte.Parse(_str.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            byte green = byte.Parse(_str.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            byte blue = byte.Parse(_str.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            byte alpha = byte.Parse(_str.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
            float r = (float)red / 255f;
            float g = (float)green / 255f;
            float b = (float)blue / 255f;
            float a = (float)alpha / 255f;
            return new Color(r, g, b, a);
        }

        /// <summary>
        /// Returns the entry with the largest _refId that is strictly below _id, or default when
        /// none is lower. For example, ids 100, 105 and 110 with _id 110 give 105.
        /// </summary>
        public static H_T selectNearstObjFromList<H_T>(MGBasicListRefCore<H_T> objList, long _id) where H_T : _IALBasicRefObj
        {
            H_T result = default(H_T);
            using (List<H_T>.Enumerator enumerator = objList.refList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    H_T refObj = enumerator.Current;
                    if (refObj._refId < _id && (result == null || refObj._refId > result._refId))
                    {
                        result = refObj;
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Applies the same strictly-below, largest-id rule over a map core, visiting every entry
        /// through dealAllRef.
        /// </summary>
        private static H_T selectNearstObjFromMap<H_T>(MGBasicMapRefCore<H_T> _mapCore, long _id) where H_T : _IALBasicRefObj
        {
            H_T retObj = default(H_T);
            _mapCore.dealAllRef(delegate(H_T obj)
            {
                if (obj._refId < _id && (retObj == null || retObj._refId < obj._refId))
                {
                    retObj = obj;
                }
            });
            return retObj;
        }

        /// <summary>
        /// Subclasses override this to return true when their table is a key/value list rather than
        /// a row table.
        /// </summary>
        protected virtual bool isGeneral()
        {
            return false;
        }

        /// <summary>
        /// Splits each _refId into a base id (id / 100) and a patch number (id % 100) and keeps the
        /// largest patch number per base. For example, ids 1203, 1207 and 1302 give {12: 7, 13: 2}.
        /// </summary>
        protected static Dictionary<long, long> caculateMaxPatchId<M>(List<M> lines) where M : _IALBasicRefObj
        {
            Dictionary<long, long> dictionary = new Dictionary<long, long>();
            using (List<M>.Enumerator enumerator = lines.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    M line = enumerator.Current;
                    long refId = line._refId;
                    long baseId = refId / 100L;
                    long patchId = refId % 100L;
                    long maxPatchId;
                    if (dictionary.TryGetValue(baseId, out maxPatchId))
                    {
                        if (maxPatchId < patchId)
                        {
                            dictionary[baseId] = patchId;
                        }
                    }
                    else
                    {
                        dictionary[baseId] = patchId;
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Cached type objects that ParseValue and AutoReadField compare field types against.
        /// </summary>
        public static Type C_T_List = typeof(List<>);
        public static Type C_T_Int = typeof(int);
        public static Type C_T_Long = typeof(long);
        public static Type C_T_String = typeof(string);
        public static Type C_T_Short = typeof(short);
        public static Type C_T_Byte = typeof(byte);
        public static Type C_T_Bool = typeof(bool);
        public static Type C_T_Float = typeof(float);
        public static Type C_T_Rect = typeof(Rect);
        public static Type C_T_Color = typeof(Color);
        public static Type C_T_Vector2 = typeof(Vector2);
        public static Type C_T_Vector3 = typeof(Vector3);
        public static Type C_T_Vector2Int = typeof(Vector2Int);
        public static Type C_T_Vector3Int = typeof(Vector3Int);
        public static Type C_T_VarialbeGroup = typeof(PlayerVariableGroupObj);
        public static Type C_T_ConditonGroup = typeof(PlayerConditionGroupObj);
        /// <summary>
        /// Parameter signature used to find ParseFromString(string).
        /// </summary>
        private static Type[] _g_arrParseArg = new Type[]
        {
            typeof(string)
        };
    }
}
