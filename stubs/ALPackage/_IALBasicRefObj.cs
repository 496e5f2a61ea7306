// Stand-in for the client's ALPackage._IALBasicRefObj: a table row with an id.
namespace ALPackage
{
    public interface _IALBasicRefObj
    {
        long _refId { get; }
    }
}
