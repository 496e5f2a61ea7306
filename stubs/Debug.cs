// Stand-in for the client's global logger (global::Debug): passes each line to the engine's log.
public static class Debug
{
    public static void Log(object _message) { UnityEngine.Debug.Log(_message); }
    public static void LogWarning(object _message) { UnityEngine.Debug.LogWarning(_message); }
    public static void LogError(object _message) { UnityEngine.Debug.LogError(_message); }
    public static void DrawLine(UnityEngine.Vector3 _start, UnityEngine.Vector3 _end, UnityEngine.Color _color, float _duration = 0) { }
    public static void DrawRay(UnityEngine.Vector3 _start, UnityEngine.Vector3 _dir, UnityEngine.Color _color, float _duration = 0) { }
}
