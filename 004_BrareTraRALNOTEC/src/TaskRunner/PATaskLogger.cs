using System;
using System.Diagnostics;
using System.IO;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.TaskRunner
{
    /// <summary>
    /// A logger perform in the context of PA Task. Two logs (log and error) will be maintained
    /// for each instance.
    /// </summary>
    public class PATaskLogger : IPATaskLogger, IDisposable
    {
        /// <summary>
        /// A null or empty format gives the default DateTime string for each log line.
        /// </summary>
        private string logDateTimeFormat_last;
        private readonly string _eventLogPath;
        private readonly string _errorLogPath;
        /// <summary>
        /// The log streams start as null and are opened, appending, on their first write.
        /// </summary>
        private StreamWriter _derrorLogStream_last;
        private StreamWriter _finfoLogStream_last;
        private bool _disposed;
        /// <summary>
        /// Gets or set the logger's used date-time format. Please refer to
        /// http://msdn.microsoft.com/en-us/library/8kb3ddd4.aspx and
        /// http://msdn.microsoft.com/en-us/library/az4se3k1.aspx on behavior of switching
        /// custom formatting specifier and how does it work.
        /// </summary>
        public string DateTimeFormat
        {
            get
            {
                return logDateTimeFormat_last;
            }
            set
            {
                logDateTimeFormat_last = value;
            }
        }
        /// <summary>
        /// Gets the path of error log.
        /// </summary>
        public string ErrorLogName
        {
            get
            {
                return _errorLogPath;
            }
        }
        /// <summary>
        /// Gets the path of event log.
        /// </summary>
        public string EventLogName
        {
            get
            {
                return _eventLogPath;
            }
        }
        /// <summary>
        /// Gets a value indicating whether it's having error log.
        /// </summary>
        public bool HasErrorLog
        {
            get
            {
                // Both logs report as present whether or not their streams have been opened.
                return true;
            }
        }
        /// <summary>
        /// Gets a value indicating whether it's having event log.
        /// </summary>
        public bool HasEventLog
        {
            get
            {
                return true;
            }
        }
        protected StreamWriter ErrorLogStream
        {
            get
            {
                return _derrorLogStream_last ?? (_disposed ? null : _derrorLogStream_last = new StreamWriter(_errorLogPath, true) { AutoFlush = true });
            }
        }
        protected StreamWriter EventLogStream
        {
            get
            {
                return _finfoLogStream_last ?? (_disposed ? null : _finfoLogStream_last = new StreamWriter(_eventLogPath, true) { AutoFlush = true });
            }
        }
        /// <summary>
        /// Instantiate a new instance of <see cref="PATaskLogger"/>.
        /// </summary>
        /// <param name="logDirectory">A path to log directory.</param>
        /// <param name="eventLogName">A file name for the event log.</param>
        /// <param name="errorLogName">A file name for the error log.</param>
        /// <param name="dateTimeFormat">.NET format string for date-time.</param>
        public PATaskLogger(string logDirectory, string eventLogName, string errorLogName, string dateTimeFormat)
        {
            //
            _errorLogPath = Path.Combine(logDirectory, errorLogName);
            //
            _eventLogPath = Path.Combine(logDirectory, eventLogName);
            // Only the two paths are built here and no file is opened, so a bad directory does not
            // fail construction.
            logDateTimeFormat_last = dateTimeFormat;
        }

        /// <summary>
        /// Release resources being consumed by the instance. Once this method is called, the instance
        /// is no longer usable and re-instantiation is needed to get a new instance of this class. 
        /// </summary>
        public void Dispose()
        {
            _disposed = true;
            if (_finfoLogStream_last != null)
            {
                // The closing line goes out through Event before the stream is closed.
                Event("Event log ends.");
                _finfoLogStream_last.Close();
                _finfoLogStream_last.Dispose();
                _finfoLogStream_last = null;
            }
            if (_derrorLogStream_last != null)
            {
                // The error log's closing line is also written through Event, not to the error
                // stream.
                Event("Error log ends.");
                _derrorLogStream_last.Close();
                // Each stream field is nulled after disposal, so a second Dispose call does
                // nothing.
                _derrorLogStream_last.Dispose();
                _derrorLogStream_last = null;
            }
        }
        /// <summary>
        /// Log an error with format.
        /// </summary>
        public void Error(string message, params object[] parameters)
        {
            // A message with braces and no matching parameters makes string.Format throw, and that
            // exception escapes here.
            Error(string.Format(message, parameters));
        }
        /// <summary>
        /// Log an error with without formatting.
        /// </summary>
        public void Error(string message)
        {
            // Each line carries a timestamp in DateTimeFormat followed by the "[ERROR]" tag.
            string logMessage = DateTime.Now.ToString(DateTimeFormat) + " [ERROR] " + message;
            try
            {
                // The message is sent to Trace first, so it still appears there if the error
                // stream is null or closed.
                Trace.WriteLine(logMessage);
                // A null stream throws inside the try, and the exception is swallowed along with
                // any write failure.
                ErrorLogStream.WriteLine(logMessage);
            }
            catch { }
        }

        /// <summary>
        /// Log an exception and its stack trace.
        /// </summary>
        public void Error(Exception ex)
        {
            // The type name, message and stack trace each become a separate timestamped error
            // line.
            Error(ex.GetType().FullName);
            Error(ex.Message);
            Error("" + ex.StackTrace);
            if (ex.InnerException != null)
            {
                Error("---Inner exception---");
                // Inner exceptions are logged by recursion, one marker line per level, down to the
                // innermost.
                Error(ex.InnerException);
            }
        }
        /// <summary>
        /// Log an event message.
        /// </summary>
        public void Event(string message, params object[] parameters)
        {
            // A message with braces and no parameters makes string.Format throw before anything is
            // logged.
            Event(string.Format(message, parameters));
        }
        /// <summary>
        /// Log an event message.
        /// </summary>
        public void Event(string message)
        {
            string logMessage = DateTime.Now.ToString(DateTimeFormat) + " " + message;
            try
            {
                Trace.WriteLine(logMessage);
                EventLogStream.WriteLine(logMessage);
            }
            catch { }
        }
    }
}
