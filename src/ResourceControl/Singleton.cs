/*
 * Lazily creates one shared T per closed type on the first GetSingleton call, using a lock and a
 * second null check so concurrent first calls build only one.
 */
namespace ResourceControl
{
    public abstract class Singleton<T> where T : new()
    {
        private static T _instance;

        private static object _lock = new object();

        public static T GetSingleton()
        {
            if (_instance == null)
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new T();
                    }
                }
            }

            return _instance;
        }
    }
}
