/*
 * Pools rows for the fruit sell list on _AHotfixCacheController. Each new row is a fresh
 * Object.Instantiate copy of the GUIMonoSkin template wrapped in a GUIWndFruitSellItem. _resetItem
 * only hides a row. _discardItem discards the wrapper and then releases its goItem via
 * HofixCommon.releaseGameObj. Apart from the row type, it matches GUIFruitBusinessItemWndCache.
 */
using UnityEngine;
using FENTEDOR.CustomUI;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class GUIFruitSellItemWndCache : _AHotfixCacheController<GUIWndFruitSellItem, GUIMonoSkin>
    {
        protected override string _warningTxt { get { return "GUIFruitSellItemWndCache"; } }

        public GUIFruitSellItemWndCache(int _minCount, int _maxCount)
            : base(_minCount, _maxCount)
        {

        }

        protected override void _onInit(GUIMonoSkin _template)
        {

        }

        protected override GUIWndFruitSellItem _createItem(GUIMonoSkin _template)
        {
            if (_template == null)
            {
                return null;
            }

            // If the template is null or the clone fails, null is returned and no row is built.
            GUIMonoSkin wnd = Object.Instantiate<GUIMonoSkin>(_template);
            if (wnd == null)
            {
                return null;
            }

            GUIWndFruitSellItem item = new GUIWndFruitSellItem(wnd);

            return item;
        }

        protected override void _discardItem(GUIWndFruitSellItem _item)
        {
            if (_item != null)
            {
                _item.discard();
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }

        protected override void _resetItem(GUIWndFruitSellItem _item)
        {
            if (_item != null)
            {
                _item.hideWnd();
            }
        }

        protected override void _onPopItem(GUIWndFruitSellItem _item)
        {

        }
    }
}
