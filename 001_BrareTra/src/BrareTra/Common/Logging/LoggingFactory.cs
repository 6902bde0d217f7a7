using System;
using NLog;

namespace BrareTra.Common.Logging
{
    /// <summary>
    /// The logger of a class (NLog's, named after the class).
    /// </summary>
    public static class LoggingFactory
    {
        public static ILogger Create(Type type)
        {
            return LogManager.GetLogger(type.FullName);
        }
    }

    /// <summary>
    /// An exception written to a class's log as an error.
    /// </summary>
    public static class LoggerExtensions
    {
        public static void LogException(this ILogger logger, Exception exception)
        {
            logger.Error(exception);
        }
    }
}

namespace BrareTra.Common.Logs
{
    /// <summary>
    /// The data services' log: an error of a class's method, on NLog's logger named after the class.
    /// </summary>
    public class Logger
    {
        public static Logger Instance { get; } = new Logger();

        public void Error(string source, string method, string message)
        {
            LogManager.GetLogger(source).Error("{0}: {1}", method, message);
        }
    }
}
