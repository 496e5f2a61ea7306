// Stand-in for the engine's UnityEngine.Random: one fixed seed, so a run of the host repeats.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random _g_random = new System.Random(1);

        public static int Range(int _min, int _max) { return _max <= _min ? _min : _g_random.Next(_min, _max); }
        public static float Range(float _min, float _max) { return _min + (float)_g_random.NextDouble() * (_max - _min); }

        /// <summary>A point in the circle of radius 1, evenly spread.</summary>
        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = _g_random.NextDouble() * 2 * System.Math.PI;
                double radius = System.Math.Sqrt(_g_random.NextDouble());
                return new Vector2((float)(radius * System.Math.Cos(angle)), (float)(radius * System.Math.Sin(angle)));
            }
        }
    }
}
