// Stand-in for Unity's Debug and its logger: messages go to stderr, prefixed by their level.
using System;

namespace UnityEngine
{
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
    }

    public static class Debug
    {
        private static readonly ILogger logger = new Logger();

        public static ILogger unityLogger => logger;

        /// <summary>Logs print while unityLogger.logEnabled, or always with the environment variable GAME_LOG=1.</summary>
        private static bool Enabled =>
            logger.logEnabled || Environment.GetEnvironmentVariable("GAME_LOG") == "1";

        private static void Write(string level, object message)
        {
            if (!Enabled) return;
            Console.Error.WriteLine("[" + level + "] " + (message ?? "Null"));
        }

        public static void Log(object message) => Write("Log", message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogFormat(string format, params object[] args) => Write("Log", string.Format(format, args));
    }
}
