using System;
using System.Collections.Generic;

using UnityEngine;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Keeps one pool per resource index. The first request for an index loads its asset, makes
    /// the pool from it (CreateCache, then init) and pops from it; later requests pop at once.
    /// Requests that arrive while the index is loading wait for that load.
    /// </summary>
    /// <typeparam name="T">the pooled item</typeparam>
    /// <typeparam name="TEMP">the loaded asset the items are made from</typeparam>
    /// <typeparam name="TCache">the pool made for each index</typeparam>
    public abstract class _AHotfixCacheControllerMgr<T, TEMP, TCache>
        where TCache : _AHotfixCacheController<T, TEMP>
    {
        /// <summary>
        /// 缓存对象的根节点
        /// </summary>
        protected GameObject _m_RootGo;

        /// <summary>
        /// 每个资源对应的缓存
        /// </summary>
        private Dictionary<BasicResIndexInfo, TCache> _m_dicCache;
        /// <summary>
        /// 加载中的资源, 以及等待该资源的请求
        /// </summary>
        private Dictionary<BasicResIndexInfo, List<Action<BasicResIndexInfo, T>>> _m_dicLoading;

        protected _AHotfixCacheControllerMgr(string _rootFolderName)
        {
            _m_RootGo = new GameObject(_rootFolderName);
            _m_dicCache = new Dictionary<BasicResIndexInfo, TCache>();
            _m_dicLoading = new Dictionary<BasicResIndexInfo, List<Action<BasicResIndexInfo, T>>>();
        }

        /// <summary>
        /// Loads the asset of the index and calls _onLoaded with it, at once or later; a failed
        /// load must call _onLoaded with null.
        /// </summary>
        protected abstract void LoadResource(BasicResIndexInfo _index, Action<TEMP> _onLoaded);

        /// <summary>
        /// Makes the pool of the index; the manager inits it with the asset afterwards.
        /// </summary>
        protected abstract TCache CreateCache(BasicResIndexInfo _index, TEMP _asset);

        /// <summary>
        /// Calls _onLoad with the index and an item of it, at once when its pool exists, otherwise
        /// once the asset is loaded. A null index or a failed load calls back with null; a load
        /// that finishes after discard calls back nobody.
        /// </summary>
        public void popItem(BasicResIndexInfo _index, Action<BasicResIndexInfo, T> _onLoad)
        {
            if (null == _index)
            {
                global::Debug.LogError("_AHotfixCacheControllerMgr popItem: index is null!");
                if (null != _onLoad)
                    _onLoad(_index, default(T));
                return;
            }

            TCache cache;
            if (_m_dicCache.TryGetValue(_index, out cache))
            {
                // No item is taken for a request that nobody receives.
                if (null != _onLoad)
                    _onLoad(_index, cache.popItem());
                return;
            }

            // Already loading: wait for that load.
            List<Action<BasicResIndexInfo, T>> waitList;
            if (_m_dicLoading.TryGetValue(_index, out waitList))
            {
                waitList.Add(_onLoad);
                return;
            }

            // Registered before the load starts, so a load that completes synchronously finds it.
            waitList = new List<Action<BasicResIndexInfo, T>>();
            waitList.Add(_onLoad);
            _m_dicLoading.Add(_index, waitList);

            LoadResource(_index, (TEMP _asset) => { _onResLoaded(_index, waitList, _asset); });
        }

        /// <summary>
        /// Returns an item to the pool of its index. An item whose pool is gone (after discard)
        /// is not kept.
        /// </summary>
        public void pushBackItem(BasicResIndexInfo _index, T _item)
        {
            if (null == _index || null == _item)
            {
                return;
            }

            TCache cache;
            if (!_m_dicCache.TryGetValue(_index, out cache))
            {
                global::Debug.LogError("_AHotfixCacheControllerMgr pushBackItem: no cache for " + _index);
                return;
            }

            cache.pushBackCacheItem(_item);
        }

        /// <summary>
        /// Discards every pool and drops the pending requests; loads still running are ignored
        /// when they finish. The root object is kept.
        /// </summary>
        public void discard()
        {
            List<TCache> cacheList = new List<TCache>(_m_dicCache.Values);
            _m_dicCache.Clear();
            _m_dicLoading.Clear();

            for (int i = 0; i < cacheList.Count; i++)
            {
                if (null != cacheList[i])
                    cacheList[i].discard();
            }
        }

        /// <summary>
        /// Serves every request that waited for this load. Requests that arrive during the
        /// callbacks go straight to the new pool.
        /// </summary>
        private void _onResLoaded(BasicResIndexInfo _index, List<Action<BasicResIndexInfo, T>> _waitList, TEMP _asset)
        {
            // Only the load that is still registered for the index may answer: after discard (or
            // after discard and a new request) this one is stale.
            List<Action<BasicResIndexInfo, T>> curWaitList;
            if (!_m_dicLoading.TryGetValue(_index, out curWaitList) || !ReferenceEquals(curWaitList, _waitList))
            {
                return;
            }
            _m_dicLoading.Remove(_index);

            TCache cache = default(TCache);
            if (null != _asset)
            {
                cache = CreateCache(_index, _asset);
                if (null != cache)
                {
                    cache.init(_asset);
                    _m_dicCache[_index] = cache;
                }
            }

            if (null == cache)
            {
                // No pool is kept, so the next request loads again.
                global::Debug.LogError("_AHotfixCacheControllerMgr load fail: " + _index);
                for (int i = 0; i < _waitList.Count; i++)
                {
                    if (null != _waitList[i])
                        _waitList[i](_index, default(T));
                }
                return;
            }

            for (int i = 0; i < _waitList.Count; i++)
            {
                // A callback may discard the manager; the rest are then dropped, as for a load
                // that finishes after discard.
                TCache curCache;
                if (!_m_dicCache.TryGetValue(_index, out curCache) || !ReferenceEquals(curCache, cache))
                {
                    return;
                }

                if (null != _waitList[i])
                    _waitList[i](_index, cache.popItem());
            }
        }
    }
}
