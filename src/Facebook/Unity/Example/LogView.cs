/*
 * Keeps each log line in a static list for the run and also passes it to Debug.Log.
 */
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;
    using UnityEngine;

    internal static class LogView
    {
        private static readonly List<string> events = new List<string>();

        public static void AddLog(string log)
        {
            events.Add(log);
            Debug.Log(log);
        }
    }
}
