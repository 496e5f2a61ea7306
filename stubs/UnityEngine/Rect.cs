// Stand-in for the engine's UnityEngine.Rect.
namespace UnityEngine
{
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float _x, float _y, float _width, float _height) { x = _x; y = _y; width = _width; height = _height; }

        public void Set(float _x, float _y, float _width, float _height) { x = _x; y = _y; width = _width; height = _height; }
    }
}
