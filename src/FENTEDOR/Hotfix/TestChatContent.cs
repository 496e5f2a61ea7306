/*
 * Holds a test chat message's cid and name, filled by setInfo from the raw message bytes, and
 * shows them in the mini view.
 */
using System.Collections.Generic; 
using UnityEngine;
using CommonEnum;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class TestChatContent : BaseChatContent
    {
        long _m_cid;
        string _m_name;

        public string name
        {
            get
            {
                return _m_name;
            }
        }

        public void setInfo(ChatMsgPlayerInfo _playerInfo, EChatChannelType _channelType, List<byte> _content)
        {
            _m_iPlayerInfo = _playerInfo;
            _m_eMsgChannel = _channelType;

            global::Hotfix.HotfixCommon.Common_MsgChatTest msg = new global::Hotfix.HotfixCommon.Common_MsgChatTest();
            // With null content the message is never read, so cid and name take whatever a fresh
            // Common_MsgChatTest returns.
            if (null != _content)
                msg.readPackage(_content.ToArray());

            _m_cid = msg.getCid();
            _m_name = msg.getName();
        }

        public override string getMiniViewContent()
        {
           // For cid 42 and name abc, this gives the fixed prefix followed by 42：abc.
           return string.Format("哈哈哈哈=======" + "{0}：{1}",_m_cid, _m_name) ;
        }
    }
}
