// Stand-in for UnityEngine.AndroidJavaObject (a handle on a Java object): records the calls made on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public string className;
        public readonly List<AndroidJavaCall> calls = new List<AndroidJavaCall>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(new AndroidJavaCall(methodName, args));
        }
    }

    // Stand-in only: one recorded call.
    public class AndroidJavaCall
    {
        public readonly string method;
        public readonly object[] args;

        public AndroidJavaCall(string method, object[] args)
        {
            this.method = method;
            this.args = args;
        }
    }
}
