// Stand-in for the Firebase Analytics SDK (Firebase.Analytics; not the SDK): an event is printed, not sent.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Console.WriteLine("Analytics " + name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Console.WriteLine("Analytics " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
