// Stand-in for the Firebase Analytics SDK (the analytics service): each event is printed on one line.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Console.WriteLine("analytics: " + name + " " + parameterName + " " + parameterValue);
        }
    }
}
