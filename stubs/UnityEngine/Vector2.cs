// Stand-in for the engine's UnityEngine.Vector2.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float _x, float _y) { x = _x; y = _y; }

        public void Set(float _x, float _y) { x = _x; y = _y; }

        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }
}
