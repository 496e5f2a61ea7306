// Stand-in for the engine's UnityEngine.Vector3.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }

        public void Set(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }

        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }
}
