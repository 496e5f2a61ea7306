/*
 * Pools GUIWndGenealFoodLogItem windows on top of _AHotfixCacheController, with the minimum and
 * maximum counts passed to the base class. Each new item wraps a fresh Instantiate of the
 * GUIMonoSkin template. Items returned to the pool are only hidden and keep their data. A
 * discarded item has its window discarded, then its game object released through
 * HofixCommon.releaseGameObj.
 */
using FENTEDOR.CustomUI;
using ALPackage;
using System;
using FENTEDOR.Cryptograph;

namespace FENTEDOR.Hotfix
{
    public class GUIGeneralFoodLogItemWndCache :
        _AHotfixCacheController<GUIWndGenealFoodLogItem, GUIMonoSkin> //继承cache底层类
    {
        //-------------------------------------
        public GUIGeneralFoodLogItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {
            return;
        }

        protected override string _warningTxt
        {
            get { return "GUIGeneralFoodLogItemWndCache"; }
        }


        protected override void _onInit(GUIMonoSkin _template)
        {
        }

        protected override GUIWndGenealFoodLogItem _createItem(GUIMonoSkin _template)
        {
            // A null template, or a failed clone, yields a null item rather than an exception.
            if (_template == null) return null;
            GUIMonoSkin _wnd = UnityEngine.Object.Instantiate(_template);
            if (_wnd == null) return null;
            return new GUIWndGenealFoodLogItem(_wnd);
        }

        protected override void _resetItem(GUIWndGenealFoodLogItem _item)
        {
            // The null-conditional call makes resetting a null item a no-op.
            _item?.hideWnd();
            return;
        }

        protected override void _discardItem(GUIWndGenealFoodLogItem _item)
        {
            if (_item != null)
            {
                //清理的预制体释放
                _item.discard();
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }

        protected override void _onPopItem(GUIWndGenealFoodLogItem _item)
        {
            //没啥用
            return;
        }
    }
}
