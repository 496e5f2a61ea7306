// Stand-in for the client's WCGSingleton<T>: one instance of T, made on first use.
public class WCGSingleton<T> where T : new()
{
    private static T _g_instance;

    public static T instance
    {
        get
        {
            if (null == _g_instance)
                _g_instance = new T();
            return _g_instance;
        }
    }
}
