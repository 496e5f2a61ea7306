/*
 * Builds one reward row per stage record inside a container sub-window. Each row is instantiated
 * from a template skin found by name at init, parented under the container transform and kept in a
 * list. Hide, reset and discard all tear the rows down by detaching, discarding and releasing each
 * one.
 */
using ALPackage;
using JetBrains.Annotations;
using FENTEDOR.CustomUI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndArcheryStageRewardContainer : NPGGUISubWndCustom
    {
        public GUIMonoSkin monoRewardItem;
        public RectTransform transContainer;

        /// <summary>
        /// This list is created at init and set to null on discard. It holds every row currently
        /// built.
        /// </summary>
        private List<GUIWndArcheryStageRewardItem> _m_listItemGroup;
        
        public GUIWndArcheryStageRewardContainer(GUIMonoSkin _wnd) : base(_wnd)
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

            monoRewardItem = this.wnd.GetSingleProperty("monoRewardItem") as GUIMonoSkin;
            transContainer = this.wnd.GetSingleProperty("transContainer") as RectTransform;

            _m_listItemGroup = new List<GUIWndArcheryStageRewardItem>();
        }

        /// <summary>
        /// Rows are appended without clearing existing ones, so calling this twice without a reset
        /// or hide in between shows every stage twice. Null records are skipped, so the row count
        /// can be lower than the input count.
        /// </summary>
        public void setInfo([NotNull] List<ArcheryStageRefObj> _listStageRefObj)
        {
            if (_listStageRefObj == null)
            {
                return;
            }

            ArcheryStageRefObj tStageRefObj = null;

            GUIWndArcheryStageRewardItem tItem = null;

            for (int i = 0; i < _listStageRefObj.Count; i++)
            {
                tStageRefObj = _listStageRefObj[i];
                if (tStageRefObj != null)
                {
                    // If the template property was missing, no row is built for any record.
                    tItem = _createItem(monoRewardItem, transContainer);
                    if (tItem != null)
                    {
                        _m_listItemGroup.Add(tItem);
                        // The row is shown before its data is set, and rows appear in the order of
                        // the input list.
                        tItem.showWnd();
                        tItem.setInfo(tStageRefObj);
                    }
                }
            }
        }

        /// <summary>
        /// Each row's skin is captured before discard so it can still be released afterwards. The
        /// list is emptied but kept for reuse.
        /// </summary>
        private void _clearAll()
        {
            if (_m_listItemGroup != null)
            {
                for (int i = 0; i < _m_listItemGroup.Count; i++)
                {
                    _m_listItemGroup[i].wnd.transform.SetParent(null);
                    GUIMonoSkin tTemp = _m_listItemGroup[i].wnd;
                    _m_listItemGroup[i].discard();

                    ALCommon.releaseGameObj(tTemp);
                }
                _m_listItemGroup.Clear();
            }
        }

        /// <summary>
        /// The copy is placed at the parent's local origin with unit scale, whatever transform the
        /// template had.
        /// </summary>
        private GUIWndArcheryStageRewardItem _createItem(GUIMonoSkin _template, Transform _parent)
        {
            if (_template == null)
            {
                return null;
            }

            var tItemWnd = new GUIWndArcheryStageRewardItem(GameObject.Instantiate(_template));
            tItemWnd.rectTransform.SetParent(_parent);
            tItemWnd.rectTransform.localPosition = Vector3.zero;
            tItemWnd.rectTransform.localScale = Vector3.one;

            return tItemWnd;
        }
    }
}
