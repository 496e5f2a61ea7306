// Stand-in for the engine's obsolete UnityEngine.Assertions.Must namespace, which a table file
// imports and does not use.
namespace UnityEngine.Assertions.Must
{
    public static class MustExtensions
    {
    }
}
