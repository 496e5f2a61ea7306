// Stand-in for the client's per-account settings (FENTEDOR.AccountSettingMgr, the AccountSetting
// and ALProto namespaces): the badge time tags, which the hotfix only reads.

namespace AccountSetting
{
    public class RedTipTimeTagSaver
    {
        /// <summary>The hotfix only reads the tags, and none is saved here: each key gives 0.</summary>
        public void getTimeTagBySaveKey(string _saveKey, out long _timeTag)
        {
            _timeTag = 0;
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
