// Stand-in for Unity: AndroidJavaObject and AndroidJavaClass (no JVM: the activity logs each call).
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string name;

        internal AndroidJavaObject(string name) => this.name = name;

        public void Call(string methodName, params object[] args)
        {
            Debug.Log($"AndroidJavaObject {this.name}.{methodName}({string.Join(", ", args.Select(a => a?.ToString() ?? "null"))})");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            this.Call(methodName, args);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        // The one static field here is the stand-in activity; any other has no value.
        public T GetStatic<T>(string fieldName) => fieldName == "currentActivity" ? (T)(object)new AndroidJavaObject(fieldName) : default(T);
    }
}
