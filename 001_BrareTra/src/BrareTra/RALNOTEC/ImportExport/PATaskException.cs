using System;

namespace BrareTra.RALNOTEC.Exceptions
{
    /// <summary>
    /// A task step that failed (e.g. an upload the server refused), with the cause as its inner
    /// exception.
    /// </summary>
    public class PATaskException : Exception
    {
        public PATaskException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// An exporter found nothing to export; the export strategy counts this as a success.
    /// </summary>
    public class PANothingToExportException : Exception
    {
    }
}
