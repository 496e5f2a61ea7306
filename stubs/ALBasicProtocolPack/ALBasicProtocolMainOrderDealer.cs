// Stand-in for the client's protocol dispatch by order (ALBasicProtocolPack): a main-order dealer
// holds the sub dealers of one main order and hands a packet body to the one of its sub order.
namespace ALBasicProtocolPack
{
    /// <summary>Whatever received the packet (here the dispatcher).</summary>
    public interface _IALProtocolDealer
    {
    }

    public interface _IALProtocolSubOrderDealer
    {
        byte getMainOrder();
        byte getSubOrder();
        void dealProtocol(_IALProtocolDealer _dealer, byte[] _body);
    }

    public class ALBasicProtocolMainOrderDealer
    {
        private readonly byte _m_bMainOrder;
        private readonly _IALProtocolSubOrderDealer[] _m_arrSubDealers;

        public ALBasicProtocolMainOrderDealer(byte _mainOrder, int _subOrderCapacity)
        {
            _m_bMainOrder = _mainOrder;
            _m_arrSubDealers = new _IALProtocolSubOrderDealer[_subOrderCapacity];
        }

        public byte getMainOrder() { return _m_bMainOrder; }

        public void regDealer(_IALProtocolSubOrderDealer _subDealer)
        {
            _m_arrSubDealers[_subDealer.getSubOrder()] = _subDealer;
        }

        /// <summary>False when no sub dealer is registered for the sub order: the packet is dropped.</summary>
        public bool dealProtocol(_IALProtocolDealer _dealer, byte _subOrder, byte[] _body)
        {
            _IALProtocolSubOrderDealer subDealer = _subOrder < _m_arrSubDealers.Length ? _m_arrSubDealers[_subOrder] : null;
            if (null == subDealer)
                return false;
            subDealer.dealProtocol(_dealer, _body);
            return true;
        }
    }
}
