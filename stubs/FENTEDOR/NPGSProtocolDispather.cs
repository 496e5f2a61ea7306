// Stand-in for the client's game-server connection (FENTEDOR.NPGSProtocolDispather,
// NPGSClientListener, NPClientSCVersion). There is no server: the host side hands each received
// packet (main order byte, sub order byte, body) to dealPacket, and reads the requests that the
// hotfix sends from sentPackets.
using System;
using System.Collections.Generic;
using System.Linq;
using ALBasicProtocolPack;

namespace FENTEDOR
{
    public class NPGSProtocolDispather : _IALProtocolDealer
    {
        public static readonly NPGSProtocolDispather instance = new NPGSProtocolDispather();

        private readonly Dictionary<byte, ALBasicProtocolMainOrderDealer> _m_dicDealers = new Dictionary<byte, ALBasicProtocolMainOrderDealer>();

        public void RegProtocol(ALBasicProtocolMainOrderDealer _dealer)
        {
            _m_dicDealers[_dealer.getMainOrder()] = _dealer;
        }

        /// <summary>The connection's entry for a received packet. False when nobody takes it.</summary>
        public bool dealPacket(byte[] _packet)
        {
            ALBasicProtocolMainOrderDealer dealer;
            if (_packet.Length < 2 || !_m_dicDealers.TryGetValue(_packet[0], out dealer))
                return false;
            return dealer.dealProtocol(this, _packet[1], _packet.Skip(2).ToArray());
        }
    }

    public static class NPGSClientListener
    {
        /// <summary>Each request sent, as the message and the bytes of its full package.</summary>
        public static readonly List<Tuple<_IALProtocolStructure, byte[]>> sentPackets = new List<Tuple<_IALProtocolStructure, byte[]>>();

        public static void sendMsgByLog(_IALProtocolStructure _msg)
        {
            sentPackets.Add(Tuple.Create(_msg, _msg.makeFullPackage()));
        }
    }

    /// <summary>The client's version: 0.9.40.0, a client that needs the hotfix's own protocol dealers.</summary>
    public static class NPClientSCVersion
    {
        public static int main = 0;
        public static int sub = 9;
        public static int patch = 40;
        public static int build = 0;
    }
}
