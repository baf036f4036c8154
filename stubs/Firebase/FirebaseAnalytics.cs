// Stand-in for Firebase Analytics (Firebase.Analytics): events and user properties are printed, not sent.
using System;
using System.Linq;

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string name;
        internal readonly string value;

        /// <summary>
        /// Only string values are taken here, while the Firebase class also has constructors for
        /// long and double values.
        /// </summary>
        public Parameter(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
    }

    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Console.WriteLine("Firebase: " + name);
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Console.WriteLine("Firebase: " + name + string.Concat(parameters.Select(p => " " + p.name + "=" + p.value)));
        }

        public static void SetUserProperty(string name, string property)
        {
            Console.WriteLine("Firebase: user property " + name + "=" + property);
        }
    }
}
