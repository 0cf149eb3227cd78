// Stand-in for UnityEngine.Debug: log lines go to the console; drawing and breaking do nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object s_Lock = new object();

        /// <summary>
        /// Warnings, errors and exceptions are told apart here only by a text prefix on standard
        /// output, while Unity records each one with its own log type.
        /// </summary>
        static void Write(string kind, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (s_Lock)
            {
                if (kind == null)
                    Console.Out.WriteLine(text);
                else
                    Console.Out.WriteLine(kind + ": " + text);
            }
        }

        public static void Log(object message)
        {
            Write(null, message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(null, string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Write("Warning", message);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Write("Warning", string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Write("Error", message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Write("Error", string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            Write("Exception", exception);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void Break()
        {
        }
    }
}
