/*
 * Shows one cloned reward entry for each Archery_Reward inside a container skin. _onWndInitDone
 * looks up the template skin and the parent RectTransform and creates the item list. setInfo
 * clones the template for each non-null reward, parents the clone under the container and fills
 * it. The list owns the clones: hiding, resetting or discarding the window runs _clearAll, which
 * discards each item and releases its game object.
 */
using System.Collections.Generic;
using ALPackage;
using Hotfix.HotfixCommon;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;
namespace FENTEDOR.Hotfix
{
    public class GUIWndArcheryGetRewardItemContainer : NPGGUISubWndCustom
    {
        public GUIMonoSkin          monoRewardItem;
        public RectTransform        transContainer;
        
        
        /// <summary>
        /// Each entry is an item wrapper built by _createItem and held here until _clearAll
        /// discards it and releases its object.
        /// </summary>
        private List<GGUIWndArcheryGetStageRewardItem>  _m_listItemGroup;

        //---------------------------------------------------
        public GUIWndArcheryGetRewardItemContainer(GUIMonoSkin _wnd) : base(_wnd)
        {
            initWnd();
        }

        protected override void _onShowWnd()
        {
        }

        protected override void _onHideWnd()
        {
            _clearAll();
        }

        protected override void _onReset()
        {
            _clearAll();
        }

        protected override void _onDiscard()
        {
            _clearAll();
            _m_listItemGroup = null;
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            monoRewardItem = wnd.GetSingleProperty("monoRewardItem") as GUIMonoSkin;
            transContainer = wnd.GetSingleProperty("transContainer") as RectTransform;
            _m_listItemGroup = new List<GGUIWndArcheryGetStageRewardItem>();
        }
        
        /// <summary>
        /// Adds to any items already held rather than replacing them, so a new list only shows on
        /// its own after _clearAll has run. It also relies on _onWndInitDone having created
        /// _m_listItemGroup. A null list does nothing, and a null reward or a missing template
        /// skips that entry, so three rewards with one null give two items.
        /// </summary>
        public void setInfo(List<Archery_Reward> _rewardList)
        {
            if (_rewardList == null)
            {
                return;
            }
            Archery_Reward _reward = null;
            GGUIWndArcheryGetStageRewardItem _tmpItem = null;
            for (int i = 0; i < _rewardList.Count; i++)
            {
                _reward = _rewardList[i];
                if (_reward == null)
                {
                    continue;
                }
                _tmpItem = _createItem(monoRewardItem, transContainer);
                if (_tmpItem == null)
                {
                    continue;
                }
                _m_listItemGroup.Add(_tmpItem);
                _tmpItem.showWnd();
                _tmpItem.setInfo(_reward);

            }
        }

        //要清理资源的放这里
        private void _clearAll()
        {
            if (_m_listItemGroup != null)
            {
                for (int i = 0; i < _m_listItemGroup.Count; i++)
                {
                    // The clone is detached from transContainer first, and its skin is read into
                    // _tmpMono before discard() so it can still be handed to releaseGameObj.
                    _m_listItemGroup[i].wnd.transform.SetParent(null);
                    var _tmpMono = _m_listItemGroup[i].wnd;
                    _m_listItemGroup[i].discard();
                    ALCommon.releaseGameObj(_tmpMono);
                }
                _m_listItemGroup.Clear();
            }
        }

        /// <summary>
        /// Returns null when no template was found. SetParent with one argument keeps the clone's
        /// world transform, so local position and scale are reset afterwards to place it at the
        /// parent's origin at unit scale.
        /// </summary>
        private GGUIWndArcheryGetStageRewardItem _createItem(
            GUIMonoSkin     _template,
            Transform       _parent)
        {
            if (_template == null)
            {
                return null;
            }
            var _ret = new GGUIWndArcheryGetStageRewardItem(
                GameObject.Instantiate(_template));
            _ret.rectTransform.SetParent(_parent);
            _ret.rectTransform.localPosition = Vector3.zero;
            _ret.rectTransform.localScale = Vector3.one;
            return _ret;
        }

    }
}
