// Stand-in for the Unity engine: the Java bridge and the handheld helpers. There is no Java VM on
// this platform (the code reaches these only on a device): calls do nothing and answer the
// default value.

namespace UnityEngine
{
    public class AndroidJavaObject : System.IDisposable
    {
        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return default(T);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }
}
