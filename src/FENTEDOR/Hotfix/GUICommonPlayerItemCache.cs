/*
 * Pools common player item windows built from a template skin. New skins are instantiated without
 * re-parenting, and returned items are only hidden, keeping their place in the hierarchy.
 * Discarded items run discard and then have goItem released through HofixCommon.
 */
using UnityEngine;
using UnityEngine.UI;
using ALPackage;
using FENTEDOR.CustomUI;

namespace FENTEDOR.Hotfix
{
    public class GUICommonPlayerItemCache : _AHotfixCacheController<GUIWndCommonPlayerItem, GUIMonoSkin>
    {
        protected override string _warningTxt { get { return "GUICommonPlayerItemCache"; } }

        public GUICommonPlayerItemCache(int _minCount, int _maxCount) : base(_minCount, _maxCount) { }

        protected override void _onInit(GUIMonoSkin _template)
        {
        }

        protected override GUIWndCommonPlayerItem _createItem(GUIMonoSkin _template)
        {
            if (null == _template)
                return null;
            GUIMonoSkin _tSkin = GameObject.Instantiate(_template);
            if (null == _tSkin)
                return null;

            // The skin is not re-parented here, so callers place the item themselves after popping
            // it.
            return new GUIWndCommonPlayerItem(_tSkin);
        }

        protected override void _resetItem(GUIWndCommonPlayerItem _item)
        {
            if (null != _item)
            {
                _item.hideWnd();
            }
        }

        protected override void _discardItem(GUIWndCommonPlayerItem _item)
        {
            if (null != _item)
            {
                _item.discard();
                // goItem is read after discard has run, not captured beforehand.
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }

        protected override void _onPopItem(GUIWndCommonPlayerItem _item)
        {
            
        }
    }
}
