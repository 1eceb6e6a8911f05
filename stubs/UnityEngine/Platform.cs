// Stand-in for Unity's Android bridge and WWW: this is not Android and has no network.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public T GetStatic<T>(string fieldName) => default;

        public void Call(string methodName, params object[] args)
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }

    public class WWW
    {
        public WWW(string url)
        {
        }

        public Texture2D texture => null;
    }
}
