// Stand-in for the engine's UnityEngine.Application: never the editor; every log line goes to
// logMessageReceived, where the host side reads it.
namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static bool isEditor { get { return false; } }

        internal static void log(object _message, LogType _type)
        {
            logMessageReceived?.Invoke(_message?.ToString(), "", _type);
        }
    }
}
