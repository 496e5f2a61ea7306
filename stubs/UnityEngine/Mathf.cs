// Stand-in for the engine's UnityEngine.Mathf.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Abs(float _f) { return Math.Abs(_f); }
        public static int Abs(int _i) { return Math.Abs(_i); }
        public static float Sin(float _f) { return (float)Math.Sin(_f); }
        public static float Cos(float _f) { return (float)Math.Cos(_f); }
        public static float Sqrt(float _f) { return (float)Math.Sqrt(_f); }
        public static float Atan2(float _y, float _x) { return (float)Math.Atan2(_y, _x); }
        public static float Min(float _a, float _b) { return Math.Min(_a, _b); }
        public static int Min(int _a, int _b) { return Math.Min(_a, _b); }
        public static float Max(float _a, float _b) { return Math.Max(_a, _b); }
        public static int Max(int _a, int _b) { return Math.Max(_a, _b); }
        public static float Clamp(float _v, float _min, float _max) { return _v < _min ? _min : _v > _max ? _max : _v; }
        public static int Clamp(int _v, int _min, int _max) { return _v < _min ? _min : _v > _max ? _max : _v; }
        public static float Clamp01(float _v) { return Clamp(_v, 0, 1); }
        public static float Lerp(float _a, float _b, float _t) { return _a + (_b - _a) * Clamp01(_t); }
        public static int FloorToInt(float _f) { return (int)Math.Floor(_f); }
        public static int RoundToInt(float _f) { return (int)Math.Round(_f, MidpointRounding.ToEven); }
        public static float Repeat(float _t, float _length) { return Clamp(_t - (float)Math.Floor(_t / _length) * _length, 0, _length); }
        public static float PingPong(float _t, float _length) { _t = Repeat(_t, _length * 2); return _length - Abs(_t - _length); }
        public static float DeltaAngle(float _current, float _target) { float _d = Repeat(_target - _current, 360); return _d > 180 ? _d - 360 : _d; }
    }
}
