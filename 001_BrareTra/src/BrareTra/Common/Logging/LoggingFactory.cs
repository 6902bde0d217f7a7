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
}
