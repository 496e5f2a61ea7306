/*
 * Supplies the item hooks for a generic cache controller, which decides when each hook runs; the
 * min and max counts go straight to the base. Creation copies the template skin and wraps it,
 * reset hides the item for reuse, and removal tears down the wrapper and then its game object.
 */
using ALPackage;
using FENTEDOR;
using FENTEDOR.CustomUI;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Pool for hero list items; each item is a copy of the skin template, hidden on return and
    /// discarded and destroyed when dropped.
    /// </summary>
    public class GUIMountainHeroItemWndCache : _AHotfixCacheController<GUIWndMountainHeroItem, GUIMonoSkin>
    {
        protected override string _warningTxt
        {
            get
            {
                return "GUIMountainHeroItemWndCache";
            }
        }
        
        public GUIMountainHeroItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {
        }

        protected override void _onInit(GUIMonoSkin _template)
        {
        }

        /// <summary>
        /// Returns null instead of throwing when the template is missing or cannot be instantiated,
        /// so the cache gets no item then; the wrapper's constructor runs window init on the new
        /// copy.
        /// </summary>
        protected override GUIWndMountainHeroItem _createItem(GUIMonoSkin _template)
        {
            if (_template == null)
            {
                return null;
            }

            var newGObj = UnityEngine.Object.Instantiate(_template);
            if (newGObj == null)
            {
                return null;
            }

            return new GUIWndMountainHeroItem(newGObj);
        }

        protected override void _resetItem(GUIWndMountainHeroItem _item)
        {
            if (_item != null)
            {
                _item.hideWnd();
            }
        }

        protected override void _discardItem(GUIWndMountainHeroItem _item)
        {
            if (_item != null)
            {
                _item.discard();
                // The wrapper is discarded first, clearing its icon sprite and click callback,
                // before the game object it holds is released.
                HofixCommon.releaseGameObj(_item.wnd);
            }
        }

        protected override void _onPopItem(GUIWndMountainHeroItem _item)
        {
        }
    }
}
