// Stand-in for the engine's UnityEngine.Rect.
using System;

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

        /// <summary>
        /// Negative sizes are sorted here so that xMin ≤ xMax; Unity's xMin is x and its xMax is x
        /// + width, as given.
        /// </summary>
        public float xMin { get { return Math.Min(x, x + width); } }
        public float xMax { get { return Math.Max(x, x + width); } }
        public float yMin { get { return Math.Min(y, y + height); } }
        public float yMax { get { return Math.Max(y, y + height); } }
        public Vector2 size { get { return new Vector2(width, height); } }

        public bool Contains(Vector2 _point) { return _point.x >= xMin && _point.x < xMax && _point.y >= yMin && _point.y < yMax; }
    }
}
