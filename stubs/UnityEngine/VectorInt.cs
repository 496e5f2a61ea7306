// Stand-in for the engine's UnityEngine.Vector2Int and Vector3Int.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's, it has no constructor taking x and y.
    /// </summary>
    public struct Vector2Int
    {
        public int x;
        public int y;

        public void Set(int _x, int _y) { x = _x; y = _y; }
    }

    public struct Vector3Int
    {
        public int x;
        public int y;
        public int z;

        public void Set(int _x, int _y, int _z) { x = _x; y = _y; z = _z; }
    }
}
