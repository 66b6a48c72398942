// Stand-in for the maker's shared logging library (TorlaNex.AppUtilities.SystemLogger): category
// tagged log lines, written through the engine log (UnityEngine.Debug).
using System;
using UnityEngine;

namespace TorlaNex.AppUtilities
{
    public static class SystemLogger
    {
        public static void LogDebug(string message, string category)
        {
            Debug.Log(Tagged(message, category));
        }

        public static void LogTrace(string message, string category)
        {
            Debug.Log(Tagged(message, category));
        }

        public static void LogError(string message, string category)
        {
            Debug.LogError(Tagged(message, category));
        }

        public static void LogException(Exception exception, string category)
        {
            Debug.LogError(Tagged(exception == null ? "null exception" : exception.Message, category));
            Debug.LogException(exception);
        }

        static string Tagged(string message, string category)
        {
            return string.IsNullOrEmpty(category) ? message : "[" + category + "] " + message;
        }
    }
}
