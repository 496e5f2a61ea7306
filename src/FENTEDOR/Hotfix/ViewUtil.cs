/*
 * Parses config text into Unity types. GetColor reads four numbers split on ';' or ':' as 0–255
 * channels and scales each into 0–1. GetVector3 reads three floats the same way through
 * ALCommon.ParseFloat. Both log an error and return a zero value when too few parts are given.
 */
using UnityEngine;
using System;
using System.Globalization;
using Hotfix;

namespace FENTEDOR.Hotfix {
    public class ViewUtil {
        public static Color GetColor(string key) {
            Color color = new Color();
            if (string.IsNullOrEmpty(key)) return color;

            // A key made only of whitespace returns the zero color without logging.
            if (!key.Trim().Equals("")) {
                // Either separator works. For example, "255;128:0;255" splits into four parts and
                // gives (1, about 0.502, 0, 1). Parts beyond the fourth are ignored.
                string[] splits = key.Split(new[] {';', ':'});
                if (splits.Length < 4) {
                    Debug.LogError("GetColor格式错误，需要4位：" + key);
                    return color;
                }

                float r = 0;
                float g = 0;
                float b = 0;
                float a = 0;

                // A part that fails to parse leaves its channel at 0, since TryParse sets its out
                // value to 0 on failure.
                float.TryParse(splits[0], NumberStyles.Number, CultureInfo.InvariantCulture, out r);
                float.TryParse(splits[1], NumberStyles.Number, CultureInfo.InvariantCulture, out g);
                float.TryParse(splits[2], NumberStyles.Number, CultureInfo.InvariantCulture, out b);
                float.TryParse(splits[3], NumberStyles.Number, CultureInfo.InvariantCulture, out a);

                color.r = r / 255f;
                color.g = g / 255f;
                color.b = b / 255f;
                color.a = a / 255f;
            }

            return color;
        }

        public static Vector3 GetVector3(string _str,string _errMsg="") {
            Vector3 _ret = new Vector3();
            // Whitespace-only input returns the zero vector without logging. For example, "1;2:3"
            // gives (1, 2, 3), and parts beyond the third are ignored.
            if (!_str.Trim().Equals("")) {
                var _datas = _str.Split(new char[] { ';', ':' });
                if (_datas.Length < 3) {
                    Debug.LogError(string.Format("{0}数据填写错误，格式 [x;y:z] : {1}", _errMsg, _str));
                    return _ret;
                }

                _ret.Set(ALPackage.ALCommon.ParseFloat(_datas[0]), ALPackage.ALCommon.ParseFloat(_datas[1]), ALPackage.ALCommon.ParseFloat(_datas[2]));
            }

            return _ret;
        }
    }
}
