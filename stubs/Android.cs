// Stand-in for the engine's bridge to Android's Java classes, which do not run here. Each object
// records the calls made on it and logs every call, so what the game asks of Android can be read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string description;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            description = className;
            Debug.Log("android: new " + className + "(" + string.Join(", ", args) + ")");
        }

        protected AndroidJavaObject(string description, bool quiet)
        {
            this.description = description;
        }

        public void Call(string methodName, params object[] args)
        {
            Call<AndroidJavaObject>(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args) + ")";
            calls.Add(call);
            Debug.Log("android: " + description + "." + call);
            return (ReturnType)(object)new AndroidJavaObject(description + "." + call, true);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Call<ReturnType>(methodName, args);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)(object)new AndroidJavaObject(description + "." + fieldName, true);
        }

        public override string ToString()
        {
            return calls.Count == 0 ? description : description + "[" + string.Join(", ", calls) + "]";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
        }
    }
}
