// Stand-in for the engine's UnityEngine.Debug: hands each line to Application.logMessageReceived.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object _message) { Application.log(_message, LogType.Log); }
        public static void LogWarning(object _message) { Application.log(_message, LogType.Warning); }
        public static void LogError(object _message) { Application.log(_message, LogType.Error); }
    }
}
