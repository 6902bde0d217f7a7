/*
 * Writes a task's error and event logs from plain messages, format strings with parameters, or
 * exceptions. The Has flags and the names report each log. The logger is disposable.
 */
using System;

namespace BrareTra.RALNOTEC.Tasks
{
    public interface IPATaskLogger : IDisposable
    {
        void Error(string message);

        void Error(Exception ex);

        void Error(string message, params object[] parameters);

        void Event(string message);

        void Event(string message, params object[] parameters);

        bool HasErrorLog { get; }

        bool HasEventLog { get; }

        string EventLogName { get; }

        string ErrorLogName { get; }
    }
}
