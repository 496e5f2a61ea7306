/*
 * Pools fruit platter make-item windows for the generic cache controller, following the same steps
 * as the plain item pool. Each new entry wraps a clone of the template skin. An item that is
 * handed back is hidden and unparented. An item that leaves the pool is discarded and its goItem
 * released. _warningTxt gives the base class this pool's name.
 */
using FENTEDOR.CustomUI;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GUIWndFruitPlatterMakeItemCache : _AHotfixCacheController<GUIWndFruitPlatterMakeItem, GUIMonoSkin>
    {
        protected override string _warningTxt
        {
            get
            {
                return "GUIWndFruitPlatterMakeItemCache";
            }
        }

        public GUIWndFruitPlatterMakeItemCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {
        }

        protected override void _onInit(GUIMonoSkin _template)
        {

        }
        protected override GUIWndFruitPlatterMakeItem _createItem(GUIMonoSkin _template)
        {
            // Either a missing template or a failed cast of the clone returns null rather than an
            // item.
            if (_template == null)
            {
                return null;
            }
            GUIMonoSkin newInstanzeGUIMonoSkin = GameObject.Instantiate(_template) as GUIMonoSkin;

            if (newInstanzeGUIMonoSkin == null)
            {
                return null;
            }

            return new GUIWndFruitPlatterMakeItem(newInstanzeGUIMonoSkin);
        }
        protected override void _resetItem(GUIWndFruitPlatterMakeItem _item)
        {
            if (_item != null)
            {
                _item.hideWnd();
                if (_item.rectTransform != null)
                {
                    // Unparenting removes the returned item from the container layout it was in.
                    _item.rectTransform.SetParent(null);
                }
            }
        }
        protected override void _discardItem(GUIWndFruitPlatterMakeItem _item)
        {
            if (_item != null)
            {
                // The window is discarded before its root GameObject is released.
                _item.discard();
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }
        protected override void _onPopItem(GUIWndFruitPlatterMakeItem _item)
        {

        }
    }
}
