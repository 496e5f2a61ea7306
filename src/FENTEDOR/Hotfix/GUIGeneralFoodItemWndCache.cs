/*
 * Pools GUIWndGenealFoodItem windows on top of _AHotfixCacheController, with the minimum and
 * maximum counts passed to the base class. A new item is a window wrapped around a fresh
 * Instantiate of the GUIMonoSkin template. An item coming back to the pool is only hidden, so it
 * keeps its data until it is reused. A discarded item has its window discarded, then its game
 * object released through HofixCommon.releaseGameObj.
 */
using FENTEDOR.CustomUI;
using ALPackage;
using System;
using FENTEDOR.Cryptograph;

namespace FENTEDOR.Hotfix
{
    public class GUIGeneralFoodItemWndCache :
        _AHotfixCacheController<GUIWndGenealFoodItem, GUIMonoSkin> //继承cache底层类
    {
        //-------------------------------------
        public GUIGeneralFoodItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {
            return;
        }

        protected override string _warningTxt
        {
            get { return "GUIGeneralFoodItemWndCache"; }
        }


        protected override void _onInit(GUIMonoSkin _template)
        {
        }

        protected override GUIWndGenealFoodItem _createItem(GUIMonoSkin _template)
        {
            // A null template, or a failed clone, gives a null item instead of an exception.
            if (_template == null) return null;
            GUIMonoSkin _wnd = UnityEngine.Object.Instantiate(_template);
            if (_wnd == null) return null;
            return new GUIWndGenealFoodItem(_wnd);
        }

        protected override void _resetItem(GUIWndGenealFoodItem _item)
        {
            // Reset only hides the window. Its data stays until the next user sets new data.
            _item?.hideWnd();
            return;
        }

        protected override void _discardItem(GUIWndGenealFoodItem _item)
        {
            if (_item != null)
            {
                //清理的预制体释放
                _item.discard();
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }

        protected override void _onPopItem(GUIWndGenealFoodItem _item)
        {
            //没啥用
            return;
        }
    }
}
