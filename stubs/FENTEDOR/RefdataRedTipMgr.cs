// Stand-in for the client's red-tip (badge) system (FENTEDOR.RefdataRedTipMgr, _ARedTipNode): a
// count, a read flag and a time tag for each badge id, kept where the host side reads them;
// onCountChg tells the host side of a changed count.
using System.Collections.Generic;

namespace FENTEDOR
{
    public class _ARedTipNode
    {
        public long refRedTipId;
        public long count;
        public bool isRead;
        public long tag;
        public string saveKey;
    }

    public class RefdataRedTipMgr
    {
        public static readonly RefdataRedTipMgr instance = new RefdataRedTipMgr();

        private readonly Dictionary<long, _ARedTipNode> _m_dicNodes = new Dictionary<long, _ARedTipNode>();

        /// <summary>Host side: a badge's count changed (id, count).</summary>
        public event System.Action<long, long> onCountChg;

        public _ARedTipNode getNodeByRefRedTipId(long _refRedTipId)
        {
            _ARedTipNode node;
            if (!_m_dicNodes.TryGetValue(_refRedTipId, out node))
                _m_dicNodes[_refRedTipId] = node = new _ARedTipNode { refRedTipId = _refRedTipId, saveKey = "redtip_" + _refRedTipId };
            return node;
        }

        public void setCountByRefRedTipId(long _refRedTipId, long _count)
        {
            _ARedTipNode node = getNodeByRefRedTipId(_refRedTipId);
            bool changed = node.count != _count;
            node.count = _count;
            node.isRead = false;
            if (changed)
                onCountChg?.Invoke(_refRedTipId, _count);
        }

        public void setReadByRefRedTipId(long _refRedTipId) { getNodeByRefRedTipId(_refRedTipId).isRead = true; }

        public void setTagByRefRedTipId(long _refRedTipId, long _tag) { getNodeByRefRedTipId(_refRedTipId).tag = _tag; }
    }
}
