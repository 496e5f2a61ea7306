// Stand-ins for the engine's rendering types (UnityEngine.Texture, Texture2D, RenderTexture,
// Camera, Screen): nothing is rendered. A camera projects as a plain pinhole: it looks along its
// forward from its position with its vertical field of view over the Screen's pixels.
using System;

namespace UnityEngine
{
    public enum TextureFormat { ARGB32, RGBA32, RGB24 }
    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public int width;
        public int height;
        public FilterMode filterMode;
        public int anisoLevel;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int _width, int _height, TextureFormat _format, bool _mipChain) { width = _width; height = _height; }

        public void ReadPixels(Rect _source, int _destX, int _destY) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int _width, int _height, int _depth) { width = _width; height = _height; }

        public void Release() { }
    }

    public static class Screen
    {
        /// <summary>Host side: the screen size in pixels.</summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>An orthographic camera (the UI's) maps screen pixels to the UI plane one to one.</summary>
        public bool orthographic;
        /// <summary>Half the view's height in world units, for an orthographic camera.</summary>
        public float orthographicSize = 5f;
        public RenderTexture targetTexture;

        public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);

        public void Render() { }

        private float _focal { get { return Screen.height * 0.5f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        public Ray ScreenPointToRay(Vector3 _screenPos)
        {
            Vector3 local = new Vector3(_screenPos.x - Screen.width * 0.5f, _screenPos.y - Screen.height * 0.5f, _focal);
            return new Ray(transform.position, transform.rotation * local);
        }

        /// <summary>The world point at the screen point, _screenPos.z along the camera's forward.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 _screenPos)
        {
            if (orthographic)
                return _screenPos;
            Vector3 local = new Vector3((_screenPos.x - Screen.width * 0.5f) * _screenPos.z / _focal, (_screenPos.y - Screen.height * 0.5f) * _screenPos.z / _focal, _screenPos.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>Pixels from the bottom left, and the depth along the camera's forward.</summary>
        public Vector3 WorldToScreenPoint(Vector3 _worldPos)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (_worldPos - transform.position);
            float depth = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
            return new Vector3(Screen.width * 0.5f + local.x * _focal / depth, Screen.height * 0.5f + local.y * _focal / depth, local.z);
        }

        /// <summary>As WorldToScreenPoint, in parts of the screen (0 to 1) instead of pixels.</summary>
        public Vector3 WorldToViewportPoint(Vector3 _worldPos)
        {
            Vector3 screen = WorldToScreenPoint(_worldPos);
            return new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z);
        }
    }
}
