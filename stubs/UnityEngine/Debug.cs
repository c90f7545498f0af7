// Stand-in for the Unity engine (UnityEngine): Debug, logging to the console (messages to stdout, warnings and errors to stderr).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }

        /// <summary>
        /// The check always runs in this stub; Unity marks Assert conditional, so its calls are
        /// left out of builds where assertions are off.
        /// </summary>
        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Console.Error.WriteLine("Assertion failed");
            }
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition)
            {
                Console.Error.WriteLine("Assertion failed: " + message);
            }
        }
    }
}

namespace UnityEngine
{
    public class MissingReferenceException : System.Exception
    {
    }
}
