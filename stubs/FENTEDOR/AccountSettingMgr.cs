// Stand-in for the client's per-account settings (FENTEDOR.AccountSettingMgr, the AccountSetting
// and ALProto namespaces): kept in memory for the session.
using System.Collections.Generic;

namespace AccountSetting
{
    public class RedTipTimeTagSaver
    {
        private readonly Dictionary<string, long> _m_dicTags = new Dictionary<string, long>();

        /// <summary>A key with no saved entry gives 0.</summary>
        public void getTimeTagBySaveKey(string _saveKey, out long _timeTag)
        {
            _m_dicTags.TryGetValue(_saveKey, out _timeTag);
        }
    }
}

namespace ALProto
{
    /// <summary>The client's saved-settings messages; the hotfix imports the namespace and uses none.</summary>
    public static class ALProtoInfo
    {
    }
}

namespace FENTEDOR
{
    public class AccountSettingMgr
    {
        public static readonly AccountSettingMgr instance = new AccountSettingMgr();

        public AccountSetting.RedTipTimeTagSaver CommonRedTipTimeTagSaver = new AccountSetting.RedTipTimeTagSaver();
    }
}
