/*
 * Pools on-time reward item windows: each pooled entry is a GUIWndOnTimeRewardItem wrapping a
 * fresh clone of the GUIMonoSkin template, and the pool sizes go to the base controller. Returned
 * entries are hidden, and discarded ones are torn down with their game object released. Init and
 * pop do no extra work.
 */
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.Events;

namespace FENTEDOR.Hotfix
{
    public class GUIGeneralOnTimeRewardItemWndCache : _AHotfixCacheController<GUIWndOnTimeRewardItem,GUIMonoSkin>
    {
        protected override string _warningTxt { get { return "GUIGeneralOnTimeRewardItemWndCache"; } }

        public GUIGeneralOnTimeRewardItemWndCache(int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {

        }

        protected override void _onInit(GUIMonoSkin _template)
        {

        }

        protected override GUIWndOnTimeRewardItem _createItem(GUIMonoSkin _template)
        {
            if (_template == null)
            {
                return null;
            }

            // A null template or a failed clone yields null instead of a wrapper.
            var newGuiInstance = GameObject.Instantiate(_template);
            if (newGuiInstance == null)
            {
                return null;
            }

            return new GUIWndOnTimeRewardItem(newGuiInstance);
        }

        protected override void _resetItem(GUIWndOnTimeRewardItem _item)
        {
            if (_item != null)
            {
                _item.hideWnd();
            }
        }

        protected override void _discardItem(GUIWndOnTimeRewardItem _item)
        {
            if (_item != null)
            {
                _item.discard();
                // The wrapper is discarded before its game object is released.
                HofixCommon.releaseGameObj(_item.goItem);
            }
        }

        protected override void _onPopItem(GUIWndOnTimeRewardItem _item)
        {

        }
    }
}
