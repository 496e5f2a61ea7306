/*
 * Moves a list of long values from start values to end values over a duration in real seconds. The
 * changing list goes to callbacks until every element has reached its end. startLerpTask checks
 * the lists, takes an instance from the nested singleton pool and calls setValue. setValue copies
 * the lists, works out one speed per element and starts a frame task that runs deal. deal stops
 * when the caller's stop check says so, when the serial id it reads back no longer matches, or
 * when all elements reached their ends. It then calls the done callback and returns the instance
 * to the pool.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using FENTEDOR.Cryptograph;
using UnityEngine; 

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 在固定的时间内渐变的看不到的Task处理
    /// </summary>
    public class HotfixMonoTaskLerpComplexStartEndValueByTime
    {
        /// <summary>
        /// Keeps 8 to 16 pooled instances. The template passed to init is ignored by _createItem,
        /// which always makes a fresh instance.
        /// </summary>
        protected class HotfixMonoTaskLerpComplexStartEndValueByTimeCache :
            _AHotfixCacheController<HotfixMonoTaskLerpComplexStartEndValueByTime, HotfixMonoTaskLerpComplexStartEndValueByTime>
        {
            // 单例
            private static HotfixMonoTaskLerpComplexStartEndValueByTimeCache _g_instance =
                new HotfixMonoTaskLerpComplexStartEndValueByTimeCache();

            /// <summary>
            /// The field is filled by its static initializer. The null check only re-creates it if
            /// it was cleared.
            /// </summary>
            public static HotfixMonoTaskLerpComplexStartEndValueByTimeCache instance
            {
                get
                {
                    if (_g_instance == null)
                        _g_instance = new HotfixMonoTaskLerpComplexStartEndValueByTimeCache();
                    return _g_instance;
                }
            }

            public HotfixMonoTaskLerpComplexStartEndValueByTimeCache() : base(8, 16)
            {
                init(new HotfixMonoTaskLerpComplexStartEndValueByTime());
                return;
            }

            protected override HotfixMonoTaskLerpComplexStartEndValueByTime _createItem(
                HotfixMonoTaskLerpComplexStartEndValueByTime _template)
            {
                return new HotfixMonoTaskLerpComplexStartEndValueByTime();
            }

            protected override string _warningTxt
            {
                get { return "MonoTaskLerpStartEndValueByTimeCache"; }
            }

            protected override void _onPopItem(HotfixMonoTaskLerpComplexStartEndValueByTime _item)
            {
                return;
            }

            /// <summary>
            /// Both reset and discard run _reset, so a pooled instance holds no callbacks, lists or
            /// task.
            /// </summary>
            protected override void _discardItem(HotfixMonoTaskLerpComplexStartEndValueByTime _item)
            {
                _item._reset();
                return;
            }

            protected override void _onInit(HotfixMonoTaskLerpComplexStartEndValueByTime _template)
            {
                return;
            }

            protected override void _resetItem(HotfixMonoTaskLerpComplexStartEndValueByTime _item)
            {
                _item._reset();
                return;
            }
        }

        //====================================================

        /// <summary>
        /// 开队一个复杂数值的 渐变 
        /// </summary>
        /// <param name="_mDCheckStopFun">检查是否要暂停的方法</param>
        /// <param name="_mLSerializeId">对象的id唯一的</param>
        /// <param name="_mlStartNumList">起始值</param>
        /// <param name="_mlEndNumList">终止值</param>
        /// <param name="_mFDurationTime">时间</param>
        /// <param name="_mDNumChg">数值变化时候调用的方法</param>
        /// <param name="_mDNumChgWithId">数值变化时候调用的方法(带id的)</param>
        /// <param name="_mDGetOrigSerialize">获得origserialize的方法</param>
        /// <param name="_mDOnNumChgDone">渐变完成后的回调</param>
        public static void startLerpTask(
            Func<bool> _mDCheckStopFun,
            long _mLSerializeId,
            List<long> _mlStartNumList,
            List<long> _mlEndNumList,
            float _mFDurationTime,
            Action<List<long>> _mDNumChg,
            Action<long, List<long>> _mDNumChgWithId,
            Func<long> _mDGetOrigSerialize,
            Action _mDOnNumChgDone = null)
        {
            // Start and end must both be non-null and the same length. Otherwise an error is
            // logged and no callback, including the done callback, is ever called.
            if (_mlStartNumList == null || _mlEndNumList == null || _mlStartNumList.Count != _mlEndNumList.Count)
            {
                global::Debug.LogError("传入数据错误");
                return;
            }

            HotfixMonoTaskLerpComplexStartEndValueByTimeCache.instance.popItem().setValue(
                _mDCheckStopFun, _mLSerializeId, _mlStartNumList, _mlEndNumList, _mFDurationTime, _mDNumChg,
                _mDNumChgWithId, _mDGetOrigSerialize, _mDOnNumChgDone);
        }
        
        //防止外界修改 方便管理
        public long serializeId
        {
            // deal compares this id with what _m_dGetOrigSerialize returns, to tell whether this
            // lerp is still the current one.
            get { return _m_lSerializeId; }
        }

        //检查是否停止
        private Func<bool> _m_dCheckStopFun;
        //动画的编号
        private long _m_lSerializeId;
        //起始数值
        private List<long> _m_lStartNumList;
        //动画的数值
        private List<long> _m_lNowNumList;
        //动画的终止数值
        private List<long> _m_lEndNumList;
        //动画的数值变化回调
        private Action<List<long>> _m_dNumChg;
        //带动画版本的数值的变化回调
        private Action<long, List<long>> _m_dNumChgWithSerializeId;
        //持续的时间
        private float _m_fDurationTime;
        //开始动画的时间
        private float _m_fStartTime;
        //速度
        private List<double> _m_lSpeedList;
        //完成时候的回调
        private Action _m_dOnNumChgDone;
        //获得 原始动画编号的方法
        private Func<long> _m_dGetOrigSerialize;
        //是否需要瞬间更改
        private bool _m_bIsiImmediatelyChg;
        //统计计数器 值等于_m_lStartNumList.count的时候要回调 和结束
        private long _m_lChangeEndCount;

        //1解决 _m_fDurationTime=0没法算的bug
        private NPMonoTaskFrameCall _m_tTask;

        /// <summary>
        /// The constructor is protected, so new instances come only through the nested cache.
        /// _m_tTask is still null here, so its discard does nothing.
        /// </summary>
        protected HotfixMonoTaskLerpComplexStartEndValueByTime()
        {
            _m_dCheckStopFun = null;
            _m_lSerializeId = 0;
            _m_lStartNumList = null;
            _m_lNowNumList = null;
            _m_lEndNumList = null;
            _m_dNumChg = null;
            _m_dNumChgWithSerializeId = null;
            _m_fDurationTime = 0;
            _m_lSpeedList = null;
            _m_fStartTime = Time.realtimeSinceStartup;
            _m_dOnNumChgDone = null;
            _m_dGetOrigSerialize = null;
            _m_bIsiImmediatelyChg = false;
            _m_lChangeEndCount = 0;
            //task
            _m_tTask?.discard();
            _m_tTask = null;
        }

        /// <summary>
        /// 类似init函数做各种赋值
        /// </summary>
        /// <param name="_mDCheckStopFun">检查是否要暂停的方法</param>
        /// <param name="_mLSerializeId">对象的id唯一的</param>
        /// <param name="_mlStartNumList">起始值</param>
        /// <param name="_mlEndNumList">终止值</param>
        /// <param name="_mFDurationTime">时间</param>
        /// <param name="_mDNumChg">数值变化时候调用的方法</param>
        /// <param name="_mDNumChgWithId">数值变化时候调用的方法(带id的)</param>
        /// <param name="_mDGetOrigSerialize">获得origserialize的方法</param>
        /// <param name="_mDOnNumChgDone">渐变完成后的回调</param>
        public void setValue(
            Func<bool> _mDCheckStopFun,
            long _mLSerializeId,
            List<long> _mlStartNumList,
            List<long> _mlEndNumList,
            float _mFDurationTime,
            Action<List<long>> _mDNumChg,
            Action<long, List<long>> _mDNumChgWithId,
            Func<long> _mDGetOrigSerialize,
            Action _mDOnNumChgDone = null)
        {
            _m_dCheckStopFun = _mDCheckStopFun;
            _m_lSerializeId = _mLSerializeId;
            // The lists are copied so the caller can change its own lists afterwards.
            // _m_lNowNumList is the one list handed to the callbacks on each frame.
            _m_lStartNumList = new List<long>(_mlStartNumList);
            _m_lNowNumList = new List<long>(_mlStartNumList);
            _m_lEndNumList = new List<long>(_mlEndNumList);
            _m_dNumChg = _mDNumChg;
            _m_dNumChgWithSerializeId = _mDNumChgWithId;
            _m_fDurationTime = _mFDurationTime;
            _m_lSpeedList = new List<double>();
            // Only an exact zero duration takes the immediate path, which skips dividing by zero.
            // deal then jumps straight to the end values.
            if (_m_fDurationTime == 0)
            {
                _m_bIsiImmediatelyChg = true;
            }
            else
            {
                _m_bIsiImmediatelyChg = false;
                //速度计算
                double _tTemp = -1;
                for (int i = 0; i < _m_lStartNumList.Count; i++)
                {
                    // Speed is units per second. For example, start 100, end 400 and duration 2
                    // give 150, and one second in deal reports 250.
                    _tTemp = ((_m_lEndNumList[i] - _m_lStartNumList[i]) / (double)_m_fDurationTime);
                    if (_m_lEndNumList[i] > _m_lStartNumList[i])
                    {
                        // When start equals end the speed would be 0, so it is forced to -1. The
                        // element counts as finished once rounding moves it below the end and it
                        // is clamped back.
                        _m_lSpeedList.Add(_tTemp == 0 ? 1 : _tTemp);
                    }
                    else
                    {
                        _m_lSpeedList.Add(_tTemp == 0 ? -1 : _tTemp);
                    }
                }
            }
            // The clock starts after the speeds are worked out. It uses realtimeSinceStartup, so
            // time scale doesn't affect it.
            _m_fStartTime = Time.realtimeSinceStartup;
            _m_dOnNumChgDone = _mDOnNumChgDone;
            _m_dGetOrigSerialize = _mDGetOrigSerialize;
            // The returned task is kept so deal can discard it when the lerp ends.
            _m_tTask = NPMonoTaskFrameCall.makeFrameTask(deal);
        }

        /// <summary>
        /// task处理方法
        /// </summary>
        public void deal()
        {
            //检查赋值
            //这里做了所有的错误检查处理 需要个数量的更改只能使用该类
            if (_m_dCheckStopFun.Invoke() ||
                _m_dGetOrigSerialize == null || _m_dGetOrigSerialize.Invoke() != _m_lSerializeId ||
                _m_lStartNumList == null || _m_lEndNumList == null || _m_lChangeEndCount == (_m_lStartNumList?.Count)
               )
            {
                // The done callback runs on every way of stopping, including an external stop or a
                // serial mismatch.
                if (_m_dOnNumChgDone != null) _m_dOnNumChgDone.Invoke();
                _m_tTask.discard();
                _m_tTask = null;
                // The task is discarded and nulled before the push-back, so the _reset it triggers
                // finds no task left to discard.
                HotfixMonoTaskLerpComplexStartEndValueByTimeCache.instance.pushBackCacheItem(this);
                return;
            }


            // Immediate mode reports the end values once, calls done and returns to the pool on
            // the first call.
            if (_m_bIsiImmediatelyChg)
            {
                if (_m_dNumChg != null) _m_dNumChg(_m_lEndNumList);
                if (_m_dNumChgWithSerializeId != null) _m_dNumChgWithSerializeId(_m_lSerializeId, _m_lEndNumList);
                if (_m_dOnNumChgDone != null) _m_dOnNumChgDone.Invoke();
                _m_tTask.discard();
                _m_tTask = null;
                HotfixMonoTaskLerpComplexStartEndValueByTimeCache.instance.pushBackCacheItem(this);
                return;
            }
            // The finished count is rebuilt on every frame, so it reflects only the current
            // elapsed time.
            _m_lChangeEndCount = 0;

            for (int i = 0; i < _m_lStartNumList.Count; i++)
            {
                // The value is start plus speed times elapsed seconds, rounded to a long.
                _m_lNowNumList[i] = _m_lStartNumList[i] +
                                  (long) Math.Round(_m_lSpeedList[i] * (Time.realtimeSinceStartup - _m_fStartTime));
                // Overshoot is clamped to the end value, and that element is counted as finished
                // for this frame.
                if (_m_lSpeedList[i] > 0 && _m_lNowNumList[i] > _m_lEndNumList[i])
                {
                    _m_lNowNumList[i] = _m_lEndNumList[i];
                    _m_lChangeEndCount++;
                }

                if (_m_lSpeedList[i] < 0 && _m_lNowNumList[i] < _m_lEndNumList[i])
                {
                    _m_lNowNumList[i] = _m_lEndNumList[i];
                    _m_lChangeEndCount++;
                }
            }

            // The same list instance is passed on every frame. It is cleared and dropped when the
            // instance goes back to the pool, so a receiver must copy it to keep the values.
            if (_m_dNumChg != null) _m_dNumChg(_m_lNowNumList);
            if (_m_dNumChgWithSerializeId != null) _m_dNumChgWithSerializeId(_m_lSerializeId, _m_lNowNumList);
            return;
        }

        //清理数据
        protected void _reset()
        {
            // Clears all state so a popped instance starts clean and the lists it held can be
            // garbage collected.
            _m_dCheckStopFun = null;
            _m_lSerializeId = 0;
            _m_lStartNumList?.Clear();
            _m_lStartNumList = null;
            _m_lNowNumList?.Clear();
            _m_lNowNumList = null;
            _m_lEndNumList?.Clear();
            _m_lEndNumList = null;
            _m_dNumChg = null;
            _m_fDurationTime = 0;
            _m_lSpeedList?.Clear();
            _m_lSpeedList = null;
            _m_fStartTime = Time.realtimeSinceStartup;
            _m_dOnNumChgDone = null;
            _m_dGetOrigSerialize = null;
            _m_bIsiImmediatelyChg = false;
            _m_lChangeEndCount = 0;
            //task
            _m_tTask?.discard();
            _m_tTask = null;
        }
    }
}
