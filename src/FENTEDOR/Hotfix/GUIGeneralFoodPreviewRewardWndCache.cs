/*
 * Pools GUIWndGenealFoodPreviewRewardItem windows on top of _AHotfixCacheController, with the
 * minimum and maximum counts passed to the base class. Each new item wraps a fresh Instantiate of
 * the GUIMonoSkin template. Items returned to the pool are only hidden and keep their data. A
 * discarded item has its window discarded, then its game object released through
 * HofixCommon.releaseGameObj.
 */
using FENTEDOR.CustomUI;
using ALPackage;
using System;
using FENTEDOR.Cryptograph;

namespace FENTEDOR.Hotfix
{
    public class GUIGeneralFoodPreviewRewardWndCache :
        _AHotfixCacheController<GUIWndGenealFoodPreviewRewardItem, GUIMonoSkin> //继承cache底层类
    {
        //-------------------------------------
        public GUIGeneralFoodPreviewRewardWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {
            return;
        }

        protected override string _warningTxt
        {
            get { return "GUIGeneralFoodPreviewRewardWndCache"; }
        }


        protected override void _onInit(GUIMonoSkin _template)
        {
        }

        protected override GUIWndGenealFoodPreviewRewardItem _createItem(GUIMonoSkin _template)
        {
            // A null template, or a failed clone, yields a null item rather than an exception.
            if (_template == null) return null;
            GUIMonoSkin _wnd = UnityEngine.Object.Instantiate(_template);
            if (_wnd == null) return null;
            return new GUIWndGenealFoodPreviewRewardItem(_wnd);
        }

        protected override void _resetItem(GUIWndGenealFoodPreviewRewardItem _item)
        {
            // Hiding is the whole reset, so a pooled item shows its old data again until someone
            // sets new data.
            _item?.hideWnd();
            return;
        }

        protected override void _discardItem(GUIWndGenealFoodPreviewRewardItem _item)
        {
            if (_item != null)
            {
                //清理的预制体释放
                _item.discard();
                // Release happens only after the window's own discard has run.
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }

        protected override void _onPopItem(GUIWndGenealFoodPreviewRewardItem _item)
        {
            //没啥用
            return;
        }
    }
}
