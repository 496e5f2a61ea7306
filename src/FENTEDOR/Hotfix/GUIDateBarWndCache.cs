using UnityEngine;
using ALPackage;
using UnityEngine.UI;
using FENTEDOR.CustomUI;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Pool of date bars; recycling only hides them and discarding never releases the game object.
    /// </summary>
    public class GUIDateBarWndCache : _AHotfixCacheController<GUIWndDateBar, GUIMonoSkin>
    {
        protected override string _warningTxt { get { return "GUIDateBarWndCache"; } }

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

            return new GUIWndDateBar(_tSkin);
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
            }
        }
    }
}
