// Stand-in for the Unity engine's bridge to the Android device and its Java SDKs: there is no device.
// Each call is written to the log ("[Android] ...") and answers a default value (null, 0, false).
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public partial class AndroidJavaObject
    {
        internal readonly string className;

        /// <summary>
        /// Any class name is accepted and no Java object is created; on an Android device Unity
        /// looks up the Java class and throws when the class or a matching constructor cannot be
        /// found.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Log("new " + className + Args(args));
        }

        internal AndroidJavaObject(string className) { this.className = className; }

        internal static void Log(string line) { EngineHost.Log("[Android] " + line); }

        internal static string Args(object[] args)
        {
            return "(" + string.Join(", ", (args ?? new object[] { null }).Select(Show)) + ")";
        }

        static string Show(object o)
        {
            switch (o)
            {
                case null: return "null";
                case string s: return "\"" + s + "\"";
                case bool b: return b ? "true" : "false";
                case AndroidJavaObject j: return "<" + j.className + ">";
                case AndroidJavaProxy p: return "<proxy " + p.javaInterface + ">";
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return o.ToString();
            }
        }

        public void Call(string methodName, params object[] args) { Log(className + "#" + methodName + Args(args)); }

        public T Call<T>(string methodName, params object[] args)
        {
            Log(className + "#" + methodName + Args(args) + " -> default");
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args) { Log(className + "." + methodName + Args(args)); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Log(className + "." + methodName + Args(args) + " -> default");
            return default(T);
        }

        public void Set<T>(string fieldName, T val) { Log(className + "#" + fieldName + " = " + Show(val)); }

        public T GetStatic<T>(string fieldName)
        {
            Log(className + "." + fieldName + " -> default");
            return default(T);
        }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { Log("class " + className); }
    }

    /// <summary>A C# implementation of a Java interface; the stand-in device never calls it back.</summary>
    public partial class AndroidJavaProxy
    {
        internal readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }
}
