/*
 * Thin wrappers over UnityEngine.Debug at three levels. Error(Exception) logs ToString, which
 * includes type, message and stack trace.
 */
using System;

namespace ETModel
{
    public static class Log
    {
        public static void Debug(string message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void Warning(string message)
        {
            UnityEngine.Debug.LogWarning(message);
        }

        public static void Error(string message)
        {
            UnityEngine.Debug.LogError(message);
        }

        public static void Error(Exception e)
        {
            UnityEngine.Debug.LogError(e.ToString());
        }
    }
}
