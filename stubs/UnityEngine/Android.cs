// Stand-in for the phone behind Unity's Android bridge (not the engine, not Android): each Java object
// keeps a readable record of what was called on it, and what reaches the phone is printed: an
// activity's startActivity prints the whole intent, and a toast's show prints its text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        static readonly Dictionary<string, AndroidJavaObject> statics = new Dictionary<string, AndroidJavaObject>();
        readonly string className;
        readonly object[] args;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        /// <summary>
        /// Java's builder methods (an intent's setAction, putExtra, ...) give back the object itself.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return this is T self ? self : default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
            if (methodName == "show") Console.WriteLine("Toast: " + this.args[1]);
            if (methodName == "startActivity") Console.WriteLine("startActivity " + args[0]);
        }

        /// <summary>
        /// A static factory (Uri.parse, Toast.makeText) gives a new object of the class, made from the arguments.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(className, args);
        }

        /// <summary>
        /// A constant reads as its full name; an object field (UnityPlayer.currentActivity) is one object.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            string name = className + "." + fieldName;
            if (typeof(T) == typeof(string)) return (T)(object)name;
            if (typeof(T) != typeof(AndroidJavaObject)) return default(T);
            if (!statics.ContainsKey(name)) statics[name] = new AndroidJavaObject(name);
            return (T)(object)statics[name];
        }

        public override string ToString()
        {
            string made = args.Length > 0 ? "(" + string.Join(", ", args) + ")" : string.Empty;
            return className + made + (calls.Count > 0 ? " {" + string.Join("; ", calls) + "}" : string.Empty);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
