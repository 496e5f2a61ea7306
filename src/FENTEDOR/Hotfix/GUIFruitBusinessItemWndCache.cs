/*
 * Pools rows for the fruit business list on top of _AHotfixCacheController. _createItem clones the
 * GUIMonoSkin template with Object.Instantiate and wraps the clone in a GUIWndFruitBusinessItem.
 * _resetItem hides a row. _discardItem discards the wrapper and then releases its goItem through
 * HofixCommon.releaseGameObj. _onInit and _onPopItem add nothing.
 */
using UnityEngine;
using FENTEDOR.CustomUI;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class GUIFruitBusinessItemWndCache : _AHotfixCacheController<GUIWndFruitBusinessItem, GUIMonoSkin>
    {
        protected override string _warningTxt { get { return "GUIFruitBusinessItemWndCache"; } }

        public GUIFruitBusinessItemWndCache(int _minCount, int _maxCount)
            : base(_minCount, _maxCount)
        {

        }

        protected override void _onInit(GUIMonoSkin _template)
        {

        }

        protected override GUIWndFruitBusinessItem _createItem(GUIMonoSkin _template)
        {
            // A null template or a failed clone yields null rather than a row.
            if (_template == null)
            {
                return null;
            }

            GUIMonoSkin wnd = Object.Instantiate<GUIMonoSkin>(_template);
            if (wnd == null)
            {
                return null;
            }

            GUIWndFruitBusinessItem item = new GUIWndFruitBusinessItem(wnd);

            return item;
        }

        protected override void _resetItem(GUIWndFruitBusinessItem _item)
        {
            if (_item != null)
            {
                _item.hideWnd();
            }
        }

        protected override void _discardItem(GUIWndFruitBusinessItem _item)
        {
            if (_item != null)
            {
                _item.discard();
                // The wrapper is discarded first, while its goItem still exists, and the game
                // object is released after.
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }

        protected override void _onPopItem(GUIWndFruitBusinessItem _item)
        {

        }
    }
}
