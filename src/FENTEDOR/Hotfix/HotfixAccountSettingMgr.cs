using System.Collections.Generic;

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
        /// Each account's settings by the player's character id, kept through deleteAll.
        /// </summary>
        private Dictionary<long, HotfixAccountSettingData> _m_dicAccountSetting = new Dictionary<long, HotfixAccountSettingData>();

        /// <summary>
        /// Takes the logged-in account's settings, made on its first login.
        /// </summary>
        public void initAll()
        {
            if (!_m_dicAccountSetting.TryGetValue(NPPlayer.instance.cid, out _m_hotfixAccountSetting))
            {
                _m_hotfixAccountSetting = new HotfixAccountSettingData();
                _m_dicAccountSetting[NPPlayer.instance.cid] = _m_hotfixAccountSetting;
            }
        }

        /// <summary>
        /// Lets go of the account's settings, e.g. when the account changes; they come back at its
        /// next initAll.
        /// </summary>
        public void deleteAll()
        {
            _m_hotfixAccountSetting = null;
        }
    }
}
