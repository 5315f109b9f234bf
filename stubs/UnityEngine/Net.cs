// Stand-in for the Unity engine: the network and the Android device (kept minimal until the "files-net:" issue).
namespace UnityEngine
{
    public class WWW
    {
        public string text, error;
        public byte[] bytes;
        public Texture2D texture;
        public bool isDone;
        public WWW(string url) { error = "not fetched"; isDone = true; }
    }

    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) => Host.Log("android call " + methodName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();
    }
}
