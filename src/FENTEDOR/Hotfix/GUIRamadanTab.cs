/*
 * Holds the data for one Ramadan tab and wraps a tab widget that reports its clicks to its owner.
 * Each tab stores an activity id and an object name. It passes itself to a single click callback,
 * which the owning window sets and discard clears.
 */
using System;
using Common;
using UnityEngine;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class RamadanTabData
    {
        public long tabActivityId;
        public string tabPagePrefab;

        public RamadanTabData(long _tabActivityId, string _tabPagePrefab)
        {
            tabActivityId = _tabActivityId;
            tabPagePrefab = _tabPagePrefab;
        }
    }

    public class GUIRamadanTab : _ATGGUIWndTabItem<GGUIMonoCommonTab>
    {

        private long _m_activityTypeId; // 当前页签关联的活动项
        public long activityTypeId
        {
            get { return _m_activityTypeId; }
        }
        /// <summary>
        /// Only one callback is kept; assigning replaces it, and `+=` through the property combines
        /// it with the current value.
        /// </summary>
        private Action<GUIRamadanTab> _m_dClickButton;
        public Action<GUIRamadanTab> onClickButton
        {
            set { _m_dClickButton = value; }
            get { return _m_dClickButton; }
        }

        private string _m_objName;
        public string objName
        {
            get { return _m_objName; }
        }

        /// <summary>
        /// The fields are set before `initWnd()`, so anything that runs during init can already
        /// read the id and name.
        /// </summary>
        public GUIRamadanTab(GGUIMonoCommonTab _wnd, long _activityTypeId, string _objName) : base(_wnd)
        {
            _m_activityTypeId = _activityTypeId;
            _m_dClickButton = null;
            _m_objName = _objName;
            initWnd();
        }

        /// <summary>
        /// Dropping the callback on discard stops a discarded tab from calling back into its owner
        /// window.
        /// </summary>
        protected override void _onDiscard()
        {
            base._onDiscard();
            _m_dClickButton = null;
        }

        /// <summary>
        /// If no callback is set, a click does nothing; otherwise the tab passes itself so the
        /// owner knows which tab was clicked.
        /// </summary>
        protected override void _onClickSelectButton(GameObject _go)
        {
            if (_m_dClickButton != null)
            {
                _m_dClickButton(this);
            }
        }

    }
}
