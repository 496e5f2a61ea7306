// Stand-in for the client's ALBasicProtocolPack._IALProtocolStructure: a message that is sent
// as a whole package or read from a packet body.
namespace ALBasicProtocolPack
{
    public interface _IALProtocolStructure
    {
        byte getMainOrder();
        byte getSubOrder();
        byte[] makeFullPackage();
        void readPackage(byte[] _buf);
    }
}
