/*
 * Pools horse-row sub-windows built from a GUIMonoSkin template by plugging create, reset and
 * discard hooks into the generic _AHotfixCacheController. A new item clones the template with
 * Instantiate and wraps the clone. A returned item is hidden. A discarded item discards its
 * wrapper and then releases the cloned game object.
 */
using FENTEDOR.CustomUI;

namespace FENTEDOR.Hotfix
{
    public class GUIHorseItemWndCache : _AHotfixCacheController<GUIWndHorseItem, GUIMonoSkin>
    {
        protected override string _warningTxt => "GUIHorseItemWndCache";

        public GUIHorseItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {

        }

        protected override void _onInit(GUIMonoSkin _template)
        {

        }

        protected override GUIWndHorseItem _createItem(GUIMonoSkin _template)
        {
            if (_template == null)
            {
                return null;
            }

            // Each pooled item owns its own clone, which _discardItem later hands to
            // HofixCommon.releaseGameObj.
            GUIMonoSkin monoItem = UnityEngine.Object.Instantiate<GUIMonoSkin>(_template);
            if (monoItem == null)
            {
                return null;
            }

            return new GUIWndHorseItem(monoItem);
        }

        protected override void _onPopItem(GUIWndHorseItem _item)
        {
        }

        protected override void _resetItem(GUIWndHorseItem _item)
        {
            if (_item != null)
            {
                _item.hideWnd();
            }
        }

        protected override void _discardItem(GUIWndHorseItem _item)
        {
            if (_item != null)
            {
                _item.discard();
                HofixCommon.releaseGameObj(_item.wnd);
            }
        }
    }
}
