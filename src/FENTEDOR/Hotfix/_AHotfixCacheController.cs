using System.Collections.Generic;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Base of the hotfix item pools: items are made from one template, handed out by popItem and
    /// returned by pushBackCacheItem. Idle items are always in their reset state; at most max of
    /// them are kept, the rest are discarded.
    /// </summary>
    /// <typeparam name="T">the pooled item</typeparam>
    /// <typeparam name="TEMP">the template the items are made from</typeparam>
    public abstract class _AHotfixCacheController<T, TEMP>
    {
        /// <summary>
        /// 初始化时预先创建的数量
        /// </summary>
        private int _m_iMinCount;
        /// <summary>
        /// 最多保留的空闲数量
        /// </summary>
        private int _m_iMaxCount;
        /// <summary>
        /// 创建对象用的模板
        /// </summary>
        private TEMP _m_tTemplate;
        /// <summary>
        /// 空闲的对象
        /// </summary>
        private List<T> _m_lCacheItemList;
        /// <summary>
        /// 已取出还未放回的对象
        /// </summary>
        private List<T> _m_lUsedItemList;

        protected _AHotfixCacheController(int _minCount, int _maxCount)
        {
            _m_iMinCount = _minCount;
            _m_iMaxCount = _maxCount;
            _m_tTemplate = default(TEMP);
            _m_lCacheItemList = new List<T>();
            _m_lUsedItemList = new List<T>();
        }

        /// <summary>
        /// Items handed out by popItem and not yet pushed back. pushBackCacheItem removes the item
        /// from this list, so walk it backwards when pushing every item back.
        /// </summary>
        protected List<T> usedItemList { get { return _m_lUsedItemList; } }

        /// <summary>
        /// 日志中用于区分缓存的名称
        /// </summary>
        protected abstract string _warningTxt { get; }

        protected abstract T _createItem(TEMP _template);
        protected abstract void _resetItem(T _item);
        protected abstract void _discardItem(T _item);
        protected abstract void _onInit(TEMP _template);
        protected abstract void _onPopItem(T _item);

        /// <summary>
        /// Runs at the end of discard, after the idle items are discarded.
        /// </summary>
        protected virtual void _discard()
        {
        }

        /// <summary>
        /// Keeps the template, calls _onInit, then fills the idle items up to min. Pre-created
        /// items are reset like returned ones, so they stay hidden until popped. Filling stops at
        /// the first item the template cannot make.
        /// </summary>
        public void init(TEMP _template)
        {
            _m_tTemplate = _template;

            _onInit(_template);

            while (_m_lCacheItemList.Count < _m_iMinCount)
            {
                T item = _createItem(_m_tTemplate);
                if (null == item)
                {
                    global::Debug.LogWarning(_warningTxt + " init: create item fail!");
                    break;
                }

                _resetItem(item);
                _m_lCacheItemList.Add(item);
            }
        }

        /// <summary>
        /// Takes the last idle item, or makes one from the template when none is idle. A null
        /// (template missing or not instantiable) is returned as is, without _onPopItem.
        /// </summary>
        public T popItem()
        {
            T item;
            if (_m_lCacheItemList.Count > 0)
            {
                int lastIdx = _m_lCacheItemList.Count - 1;
                item = _m_lCacheItemList[lastIdx];
                _m_lCacheItemList.RemoveAt(lastIdx);
            }
            else
            {
                item = _createItem(_m_tTemplate);
            }

            if (null == item)
            {
                global::Debug.LogWarning(_warningTxt + " popItem: create item fail!");
                return item;
            }

            _m_lUsedItemList.Add(item);
            _onPopItem(item);

            return item;
        }

        /// <summary>
        /// Returns an item: it is reset and kept while fewer than max are idle, otherwise it is
        /// discarded. A null item or one that is already idle is ignored.
        /// </summary>
        public void pushBackCacheItem(T _item)
        {
            if (null == _item)
            {
                return;
            }

            if (_m_lCacheItemList.Contains(_item))
            {
                global::Debug.LogWarning(_warningTxt + " pushBackCacheItem: item is already in cache!");
                return;
            }

            _m_lUsedItemList.Remove(_item);

            if (_m_lCacheItemList.Count < _m_iMaxCount)
            {
                _resetItem(_item);
                _m_lCacheItemList.Add(_item);
            }
            else
            {
                _discardItem(_item);
            }
        }

        /// <summary>
        /// Discards every idle item and forgets the template and the items still in use (their
        /// holders release them), then calls _discard. A later init makes the cache usable again.
        /// </summary>
        public void discard()
        {
            // The list is swapped out first, so an item pushed back from inside _discardItem does
            // not change the list being walked.
            List<T> cacheList = _m_lCacheItemList;
            _m_lCacheItemList = new List<T>();
            for (int i = 0; i < cacheList.Count; i++)
            {
                _discardItem(cacheList[i]);
            }
            cacheList.Clear();

            _m_lUsedItemList.Clear();
            _m_tTemplate = default(TEMP);

            _discard();
        }
    }
}
