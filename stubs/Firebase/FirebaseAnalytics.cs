// Stand-in for Firebase Analytics (Firebase SDK is not available here): events are written to the console.
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string Name;
        internal readonly object Value;

        public Parameter(string parameterName, string parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public Parameter(string parameterName, long parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public Parameter(string parameterName, double parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }
    }

    public sealed class FirebaseAnalytics
    {
        public const string EventLevelUp = "level_up";

        public const string ParameterLevel = "level";

        public static void LogEvent(string name)
        {
            Debug.Log("FirebaseAnalytics event: " + name);
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            StringBuilder text = new StringBuilder("FirebaseAnalytics event: ").Append(name);
            foreach (Parameter parameter in parameters)
            {
                text.Append(' ').Append(parameter.Name).Append('=').Append(System.Convert.ToString(parameter.Value, CultureInfo.InvariantCulture));
            }
            Debug.Log(text.ToString());
        }

        /// <summary>
        /// screenClassOverride is ignored here, while Firebase records it as the screen class.
        /// </summary>
        public static void SetCurrentScreen(string screenName, string screenClassOverride)
        {
            Debug.Log("FirebaseAnalytics screen: " + screenName);
        }
    }
}
