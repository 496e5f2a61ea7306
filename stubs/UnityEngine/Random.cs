// Stand-in for the engine's UnityEngine.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random _g_random = new System.Random();

        public static int Range(int _min, int _max) { return _max <= _min ? _min : _g_random.Next(_min, _max); }
    }
}
