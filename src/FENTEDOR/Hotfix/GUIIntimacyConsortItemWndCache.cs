/*
 * Keeps two pools of list-item windows, one for consort entries and one for giving entries. Both
 * follow the same pattern on top of _AHotfixCacheController with a minimum and maximum count. The
 * create hook clones a GUIMonoSkin template and wraps the clone in an item window. The reset hook
 * hides the item. The discard hook tears down the wrapper and releases its game object.
 */
using UnityEngine;
using ALPackage;
using ALProto;
using FENTEDOR.CustomUI;
namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 爱慕动态item 缓存
    /// </summary>
    public class GUIIntimacyConsortItemWndCache : _AHotfixCacheController<GUIWndIntimacyConsortItem, GUIMonoSkin>
    {
        protected override string _warningTxt { get { return "GUIIntimacyConsortItemWndCache"; } }
        public GUIIntimacyConsortItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {
        }

        protected override void _onInit(GUIMonoSkin _template)
        {
        }

        protected override GUIWndIntimacyConsortItem _createItem(GUIMonoSkin _template)
        {
            // A null template produces no item, and the null is handed back to the base
            // controller.
            if (_template == null)
            {
                return null;
            }
            // Instantiate on a component clones the GameObject that holds it, so each item gets
            // its own copy of the template hierarchy.
            var _obj = Object.Instantiate(_template);
            if (_obj == null)
            {
                return null;
            }
            return new GUIWndIntimacyConsortItem(_obj);
        }

        protected override void _resetItem(GUIWndIntimacyConsortItem _item)
        {
            if (_item != null)
            {
                _item.hideWnd();
            }
        }

        protected override void _discardItem(GUIWndIntimacyConsortItem _item)
        {
            if (_item != null)
            {
                // The wrapper is discarded first, then the GameObject it exposes through goItem is
                // released.
                _item.discard();
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }

        protected override void _onPopItem(GUIWndIntimacyConsortItem _item)
        {
        }
    }

    /// <summary>
    /// Same pool shape as the consort cache, but it builds GUIWndIntimacyGivingItem instances from
    /// the template.
    /// </summary>
    public class GUIIntimacyGivingItemWndCache : _AHotfixCacheController<GUIWndIntimacyGivingItem, GUIMonoSkin>
    {
        protected override string _warningTxt { get { return "GUIIntimacyGivingItemWndCache"; } }
        public GUIIntimacyGivingItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {
        }

        protected override void _onInit(GUIMonoSkin _template)
        {
        }

        protected override GUIWndIntimacyGivingItem _createItem(GUIMonoSkin _template)
        {
            if (_template == null)
            {
                return null;
            }
            // Same as the consort cache: a null template or a failed clone yields null instead of
            // an item.
            var _obj = Object.Instantiate(_template);
            if (_obj == null)
            {
                return null;
            }
            return new GUIWndIntimacyGivingItem(_obj);
        }

        protected override void _resetItem(GUIWndIntimacyGivingItem _item)
        {
            if (_item != null)
            {
                _item.hideWnd();
            }
        }

        protected override void _discardItem(GUIWndIntimacyGivingItem _item)
        {
            if (_item != null)
            {
                _item.discard();
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }

        protected override void _onPopItem(GUIWndIntimacyGivingItem _item)
        {
        }
    }
}
