/*
 * Pools energy bag item windows. Each new item instantiates a copy of the template skin and wraps
 * it. An item returned to the pool is only hidden, while a discarded item is discarded and its
 * game object released. The min and max pool counts go straight to the base controller, and
 * _warningTxt supplies this pool's name string.
 */
using System;
using UnityEngine;
using FENTEDOR.CustomUI;
using Object = UnityEngine.Object;

namespace FENTEDOR.Hotfix
{
    public class GUIFruitEnergyBagItemWndCache : _AHotfixCacheController<GGUIWndEnergyBagItem, GUIMonoSkin>
    {
        protected override string _warningTxt { get { return "GUIFruitEnergyBagItemWndCache"; } }

        public GUIFruitEnergyBagItemWndCache(int _minCount, int _maxCount)
            : base(_minCount, _maxCount)
        {

        }

        protected override void _onInit(GUIMonoSkin _template)
        {


        }

        /// <summary>
        /// Returns null when the template is null or instantiation gives nothing back.
        /// </summary>
        protected override GGUIWndEnergyBagItem _createItem(GUIMonoSkin _template)
        {
            if (_template == null)
            {
                return null;
            }
            GUIMonoSkin _mono = Object.Instantiate(_template);
            if (_mono == null)
            {
                return null;
            }
            return new GGUIWndEnergyBagItem(_mono);
        }

        /// <summary>
        /// Reset only hides the item; its data stays until the next use sets it.
        /// </summary>
        protected override void _resetItem(GGUIWndEnergyBagItem _item)
        {
            if (_item != null)
            {
                _item.hideWnd();
            }
        }

        /// <summary>
        /// The window is discarded before its game object is released.
        /// </summary>
        protected override void _discardItem(GGUIWndEnergyBagItem _item)
        {
            if (_item != null)
            {
                _item.discard();
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }

        protected override void _onPopItem(GGUIWndEnergyBagItem _item)
        {
        }

    }
}
