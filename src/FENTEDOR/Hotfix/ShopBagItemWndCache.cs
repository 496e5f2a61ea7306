/*
 * Pools GUIWndShopBagItem rows on top of _AHotfixCacheController. New rows wrap a clone of the
 * template skin, rows returned to the pool are hidden, and discarded rows are torn down with their
 * goItem object released.
 */
using FENTEDOR.CustomUI;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class ShopBagItemWndCache : _AHotfixCacheController<GUIWndShopBagItem, GUIMonoSkin>
    {
        protected override string _warningTxt
        {
            get
            {
                return "ShopBagItemWndCache";
            }
        }

        public ShopBagItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {

        }

        protected override void _onInit(GUIMonoSkin _template)
        {

        }

        /// <summary>
        /// A null template or a failed clone yields null instead of a row.
        /// </summary>
        protected override GUIWndShopBagItem _createItem(GUIMonoSkin _template)
        {
            if (_template == null)
            {
                return null;
            }

            GUIMonoSkin go = GameObject.Instantiate(_template);
            if (go == null)
            {
                return null;
            }

            return new GUIWndShopBagItem(go);
        }

        /// <summary>
        /// Rows returning to the pool are hidden.
        /// </summary>
        protected override void _resetItem(GUIWndShopBagItem _item)
        {
            if (_item != null)
            {
                _item.hideWnd();
            }
        }

        /// <summary>
        /// Tears down the row wrapper and releases its goItem object through HofixCommon.
        /// </summary>
        protected override void _discardItem(GUIWndShopBagItem _item)
        {
            if (_item != null)
            {
                _item.discard();
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }

        protected override void _onPopItem(GUIWndShopBagItem _item)
        {

        }
    }
}
