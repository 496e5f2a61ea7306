// Stand-in for the engine's UnityEngine.RectTransform and RectTransformUtility: a UI object's
// place. Positions, anchors and sizes are kept; screen and UI space are the same plane here
// (1 unit a pixel, the canvas at the origin).
using System;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

        public void SetSizeWithCurrentAnchors(Axis _axis, float _size)
        {
            sizeDelta = _axis == Axis.Horizontal ? new Vector2(_size, sizeDelta.y) : new Vector2(sizeDelta.x, _size);
        }

        /// <summary>The four corners in world space, from the bottom left, clockwise.</summary>
        public void GetWorldCorners(Vector3[] _corners)
        {
            Rect r = rect;
            _corners[0] = TransformPoint(new Vector3(r.x, r.y, 0));
            _corners[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0));
            _corners[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
            _corners[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0));
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform _rect, Vector2 _screenPoint, Camera _camera, out Vector2 _localPoint)
        {
            // The camera is ignored and the result is always true; Unity's returns false when the
            // screen ray misses the rectangle's plane.
            _localPoint = _rect.InverseTransformPoint(_screenPoint);
            return true;
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform _rect, Vector2 _screenPoint, Camera _camera, out Vector3 _worldPoint)
        {
            // The rectangle and camera are ignored and the screen point is the world point, unlike
            // Unity, which casts onto the rectangle's plane.
            _worldPoint = _screenPoint;
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform _rect, Vector2 _screenPoint, Camera _camera = null)
        {
            Vector2 p = _rect.InverseTransformPoint(_screenPoint);
            Rect r = _rect.rect;
            return p.x >= r.x && p.x <= r.x + r.width && p.y >= r.y && p.y <= r.y + r.height;
        }

        public static Vector2 WorldToScreenPoint(Camera _camera, Vector3 _worldPoint)
        {
            return null == _camera ? (Vector2)_worldPoint : (Vector2)_camera.WorldToScreenPoint(_worldPoint);
        }
    }
}
