// Stand-in for the client's own protocol messages (namespace GameProtocolPack). The hotfix
// imports the namespace and uses none of its messages; this class only makes it exist.
namespace GameProtocolPack
{
    public static class GameProtocolPackInfo
    {
    }
}
