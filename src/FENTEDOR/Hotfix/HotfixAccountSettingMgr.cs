namespace FENTEDOR.Hotfix
{
    public class HotfixAccountSettingMgr
    {
        /// <summary>
        /// Created on the first access to instance and then reused for the process lifetime.
        /// </summary>
        private static HotfixAccountSettingMgr _g_instance;
        public static HotfixAccountSettingMgr instance
        {
            get
            {
                if (_g_instance == null)
                {
                    _g_instance = new HotfixAccountSettingMgr();
                }
                return _g_instance;
            }
        }

        /// <summary>
        /// The current account's settings. Null until initAll and again after deleteAll, so
        /// callers check it before use. The client's per-account storage is not reached from
        /// here: the settings live in memory for the session only.
        /// </summary>
        private HotfixAccountSettingData _m_hotfixAccountSetting;
        public HotfixAccountSettingData hotfixAccountSetting { get { return _m_hotfixAccountSetting; } }

        /// <summary>
        /// Makes the account's settings when none exist; a repeated call keeps the ones already
        /// made.
        /// </summary>
        public void initAll()
        {
            if (_m_hotfixAccountSetting == null)
            {
                _m_hotfixAccountSetting = new HotfixAccountSettingData();
            }
        }

        /// <summary>
        /// Drops the account's settings, e.g. when the account changes.
        /// </summary>
        public void deleteAll()
        {
            _m_hotfixAccountSetting = null;
        }
    }
}
