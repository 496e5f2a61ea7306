// Stand-in for DOTween (DG.Tweening): visual only. A tween does not animate (but a local path,
// see there); when the host clock passes its duration it sets its end value and calls its
// completion callback, which is what the hotfix's flow waits for. A looping or paused tween
// never completes.
using System;
using System.Collections.Generic;
using ALPackage;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InCubic, InExpo, OutSine }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D, Full = Full3D }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public delegate void TweenCallback();
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T _value);

    public class Tween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public TweenCallback onComplete;
        private readonly Action _m_dApplyEnd;
        private bool _m_bDone;
        private bool _m_bPaused;
        private int _m_iLoops = 1;

        internal Tween(float _duration, Action _applyEnd)
        {
            _m_dApplyEnd = _applyEnd;
            active.Add(this);
            ALMonoTaskMgr.instance.schedule(_duration, _complete);
        }

        private void _complete()
        {
            if (_m_bDone || _m_bPaused || _m_iLoops < 0)
                return;
            _m_bDone = true;
            active.Remove(this);
            _m_dApplyEnd?.Invoke();
            onComplete?.Invoke();
        }

        public bool IsPlaying() { return !_m_bDone && !_m_bPaused; }
        /// <summary>
        /// Play after the due time has passed leaves the tween never completing here, since its
        /// only completion check was skipped while paused; in DOTween it resumes and completes.
        /// </summary>
        public void Play() { _m_bPaused = false; }
        public void Pause() { _m_bPaused = true; }

        public void Kill(bool _complete = false)
        {
            if (_complete)
                this._complete();
            _m_bDone = true;
            active.Remove(this);
        }

        internal void setLoops(int _loops) { _m_iLoops = _loops; }
    }

    public class Tweener : Tween
    {
        internal Tweener(float _duration, Action _applyEnd) : base(_duration, _applyEnd) { }
    }

    public class Sequence : Tween
    {
        internal Sequence() : base(0, null) { }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease is ignored here; in DOTween it shapes how the value moves.
        /// </summary>
        public static T SetEase<T>(this T _tween, Ease _ease) where T : Tween { return _tween; }
        /// <summary>
        /// Any positive loop count completes here after one duration, while DOTween completes only
        /// after the last loop.
        /// </summary>
        public static T SetLoops<T>(this T _tween, int _loops) where T : Tween { _tween.setLoops(_loops); return _tween; }
        public static T OnComplete<T>(this T _tween, TweenCallback _action) where T : Tween { _tween.onComplete = _action; return _tween; }
        /// <summary>
        /// The tween is not added here, unlike DOTween, which plays it alongside the sequence's
        /// last tween.
        /// </summary>
        public static Sequence Join(this Sequence _sequence, Tween _tween) { return _sequence; }
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<float> _getter, DOSetter<float> _setter, float _endValue, float _duration)
        {
            return new Tweener(_duration, () => _setter(_endValue));
        }

        public static Tweener To(DOGetter<Vector3> _getter, DOSetter<Vector3> _setter, Vector3 _endValue, float _duration)
        {
            return new Tweener(_duration, () => _setter(_endValue));
        }

        public static Sequence Sequence() { return new Sequence(); }

        public static int PauseAll()
        {
            foreach (Tween tween in Tween.active.ToArray())
                tween.Pause();
            return Tween.active.Count;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform _target, Vector3 _endValue, float _duration, bool _snapping = false)
        {
            return new Tweener(_duration, () => _target.position = _endValue);
        }

        public static Tweener DOLocalMove(this Transform _target, Vector3 _endValue, float _duration, bool _snapping = false)
        {
            return new Tweener(_duration, () => _target.localPosition = _endValue);
        }

        public static Tweener DOLocalMoveY(this Transform _target, float _endValue, float _duration, bool _snapping = false)
        {
            return new Tweener(_duration, () => _target.localPosition = new Vector3(_target.localPosition.x, _endValue, _target.localPosition.z));
        }

        public static Tweener DOLocalRotate(this Transform _target, Vector3 _endValue, float _duration, RotateMode _mode = RotateMode.Fast)
        {
            // WorldAxisAdd sets an absolute rotation here, unlike DOTween, which adds it around
            // world axes.
            return new Tweener(_duration, () => _target.localRotation = _mode == RotateMode.LocalAxisAdd ? _target.localRotation * Quaternion.Euler(_endValue) : Quaternion.Euler(_endValue));
        }

        /// <summary>
        /// The one tween that moves on each frame of the host clock (straight from point to point
        /// of the path), as what the target crosses on its way may be tested: an arrow's hit.
        /// </summary>
        public static Tweener DOLocalPath(this Transform _target, Vector3[] _path, float _duration, PathType _pathType = PathType.Linear, PathMode _pathMode = PathMode.Full3D)
        {
            Tweener tween = new Tweener(_duration, () => { if (_path.Length > 0) _target.localPosition = _path[_path.Length - 1]; });
            float start = Time.realtimeSinceStartup;
            Action onFrame = null;
            onFrame = () =>
            {
                float part = (Time.realtimeSinceStartup - start) / _duration * (_path.Length - 1);
                if (!tween.IsPlaying() || !(part < _path.Length - 1))
                    return;
                _target.localPosition = Vector3.Lerp(_path[(int)part], _path[(int)part + 1], part - (int)part);
                ALMonoTaskMgr.instance.schedule(0, onFrame);
            };
            ALMonoTaskMgr.instance.schedule(0, onFrame);
            return tween;
        }
    }
}
