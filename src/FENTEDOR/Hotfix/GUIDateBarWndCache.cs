/*
 * Keeps a map from each date bar to the skin instantiated for it, so discarding a bar destroys the
 * game object that was created for that bar. Entries are added in _createItem and removed in
 * _discardItem.
 */
using System.Collections.Generic;
using UnityEngine;
using ALPackage;
using UnityEngine.UI;
using FENTEDOR.CustomUI;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Pool of date bars; recycling only hides them and discarding destroys the instantiated game object.
    /// </summary>
    public class GUIDateBarWndCache : _AHotfixCacheController<GUIWndDateBar, GUIMonoSkin>
    {
        protected override string _warningTxt { get { return "GUIDateBarWndCache"; } }

        /// <summary>
        /// Entries live from creation until discard; bars returned to the pool keep their entry
        /// because _resetItem does not touch the map.
        /// </summary>
        private Dictionary<GUIWndDateBar, GUIMonoSkin> _m_dicSkins = new Dictionary<GUIWndDateBar, GUIMonoSkin>();

        public GUIDateBarWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount) { }

        protected override void _onInit(GUIMonoSkin _template)
        {
        }

        protected override GUIWndDateBar _createItem(GUIMonoSkin _template)
        {
            if (null == _template)
                return null;
            GUIMonoSkin _tSkin = GameObject.Instantiate(_template);
            if (null == _tSkin)
                return null;

            GUIWndDateBar _tItem = new GUIWndDateBar(_tSkin);
            _m_dicSkins[_tItem] = _tSkin;
            return _tItem;
        }

        protected override void _onPopItem(GUIWndDateBar _item)
        {
            
        }

        protected override void _resetItem(GUIWndDateBar _item)
        {
            if (null != _item)
            {
                _item.hideWnd();
            }
        }

        protected override void _discardItem(GUIWndDateBar _item)
        {
            if (null != _item)
            {
                _item.discard();
                GUIMonoSkin _tSkin;
                // A bar that was not created through this cache has no entry, so its discard still
                // runs but no game object is destroyed.
                if (_m_dicSkins.TryGetValue(_item, out _tSkin))
                {
                    _m_dicSkins.Remove(_item);
                    if (null != _tSkin)
                        GameObject.Destroy(_tSkin.gameObject);
                }
            }
        }
    }
}
