/*
 * Two object pools built on _AHotfixCacheController with a GUIMonoSkin template: one for task item
 * entries and one for task step reward item entries. Each pool's overrides define how an entry is
 * made (clone the template and wrap the clone), reset (hide it) and torn down (discard the wrapper
 * and release its GameObject). _onInit and _onPopItem do nothing.
 */
namespace FENTEDOR.Hotfix
{
    using ALPackage;
    using UnityEngine;
    using CustomUI;

    /// <summary>
    /// 任务节点池
    /// </summary>
    public class GUIGeneralTaskItemWndCache : _AHotfixCacheController<GUIWndTaskItem, GUIMonoSkin>
    {
        protected override string _warningTxt
        {
            get
            {
                // Returns the class name as the base controller's warning text.
                return "GUIGeneralTaskItemWndCache";
            }
        }

        public GUIGeneralTaskItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {

        }

        protected override void _onInit(GUIMonoSkin _template)
        {
        }

        protected override GUIWndTaskItem _createItem(GUIMonoSkin _template)
        {
            // Returns null rather than failing when there is no template or the clone fails. Each
            // success clones the whole skin, so every entry owns its own GameObject.
            if (null == _template)
            {
                return null;
            }
            GUIMonoSkin newObj = MonoBehaviour.Instantiate(_template);
            if (null == newObj)
            {
                return null;
            }
            return new GUIWndTaskItem(newObj);
        }

        protected override void _resetItem(GUIWndTaskItem _item)
        {
            // Resetting only hides the entry; whatever content it holds is left in place.
            if (null != _item)
            {
                _item.hideWnd();
            }
        }

        protected override void _discardItem(GUIWndTaskItem _item)
        {
            if (null != _item)
            {
                // The wrapper is discarded first, then its goItem is released through HofixCommon.
                _item.discard();
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }



        protected override void _onPopItem(GUIWndTaskItem _item)
        {
            
        }
    }

    /// <summary>
    /// Same pooling as GUIGeneralTaskItemWndCache, with GUIWndTaskStepRewardItem as the entry type
    /// and the same null handling on creation.
    /// </summary>
    public class GUIGeneralTaskStepRewardItemWndCache : _AHotfixCacheController<GUIWndTaskStepRewardItem, GUIMonoSkin>
    {
        protected override string _warningTxt
        {
            get
            {
                return "GUIGeneralTaskStepRewardItemWndCache";
            }
        }

        public GUIGeneralTaskStepRewardItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {

        }

        protected override void _onInit(GUIMonoSkin _template)
        {
        }

        protected override GUIWndTaskStepRewardItem _createItem(GUIMonoSkin _template)
        {
            if (null == _template)
            {
                return null;
            }
            GUIMonoSkin newObj = MonoBehaviour.Instantiate(_template);
            if (null == newObj)
            {
                return null;
            }
            return new GUIWndTaskStepRewardItem(newObj);
        }

        protected override void _resetItem(GUIWndTaskStepRewardItem _item)
        {
            if (null != _item)
            {
                _item.hideWnd();
            }
        }

        protected override void _discardItem(GUIWndTaskStepRewardItem _item)
        {
            if (null != _item)
            {
                _item.discard();
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }



        protected override void _onPopItem(GUIWndTaskStepRewardItem _item)
        {

        }
    }
}
