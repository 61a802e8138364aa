/*
 * Filters messages against a static minimum severity, prefixes each one with the local time and
 * hands it to Unity's console output. It also declares a ScriptableObject that holds a string
 * array.
 */
using System;
using UnityEngine;

namespace Module
{
    public class Log
    {
        static Log()
        {
        }

        public enum LogLevel
        {
            Info, Warning, Error, Vital, Fatal
        }

        /// <summary>
        /// The default is Info, the lowest member, so every message passes until this is raised.
        /// For example, Warning drops Info calls but still passes Warning, Error and Fatal.
        /// </summary>
        public static LogLevel logLevel;

        public static void Info(object message)
        {
            if (logLevel > LogLevel.Info)
            {
                return;
            }

            LogImpl(message, Debug.Log);
        }

        public static void Error(object message)
        {
            if (logLevel > LogLevel.Error)
            {
                return;
            }

            LogImpl(message, Debug.LogError);
        }

        public static void Warning(object message)
        {
            if (logLevel > LogLevel.Warning)
            {
                return;
            }

            LogImpl(message, Debug.LogWarning);
        }

        public static void Fatal(object message)
        {
            // Fatal is the highest defined level, so this check passes for every defined
            // threshold.
            if (logLevel > LogLevel.Fatal)
            {
                return;
            }

            LogImpl(message, Debug.LogError);
        }

        private static void LogImpl(object message, Action<object> outputFunc)
        {
            // The timestamp is hours, minutes, seconds and milliseconds, followed by two spaces
            // and the message.
            string text = String.Format("{0}  {1}", DateTime.Now.ToLocalTime().ToString("HH:mm:ss.fff"), message);
            if (outputFunc != null)
            {
                outputFunc(text);
            }
        }
    }

    public class StringHolder : ScriptableObject
    {
        public string[] content;
    }
}
