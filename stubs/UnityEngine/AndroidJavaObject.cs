// Stand-in for the Unity engine's AndroidJavaObject (outside code): the device side cannot run here, so each call is
// logged and typed calls give default results. The device answers by messages that the host delivers
// (GameObject.Find(name).SendMessage(method, argument)), as UnitySendMessage does on a device.
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal string javaName;

        internal AndroidJavaObject(string javaName) { this.javaName = javaName; }

        public void Call(string methodName, params object[] args)
        {
            Log(methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Log(methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Log(methodName, args);
            return default(ReturnType);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            Debug.Log("[Device] " + javaName + "." + fieldName);
            if (typeof(FieldType) == typeof(AndroidJavaObject))
                return (FieldType)(object)new AndroidJavaObject(javaName + "." + fieldName);
            return default(FieldType);
        }

        void Log(string methodName, object[] args)
        {
            Debug.Log("[Device] " + javaName + "." + methodName + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")");
        }
    }
}
