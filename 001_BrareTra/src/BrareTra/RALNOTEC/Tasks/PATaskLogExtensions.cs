namespace BrareTra.RALNOTEC.Tasks
{
    /// <summary>
    /// The log levels the importers write with: every level goes to the task's event log (a warning
    /// tagged as one).
    /// </summary>
    public static class PATaskLogExtensions
    {
        public static void Commentary(this IPATaskLogger logger, string message)
        {
            logger.Event(message);
        }

        public static void Verbose(this IPATaskLogger logger, string message)
        {
            logger.Event(message);
        }

        public static void Information(this IPATaskLogger logger, string message)
        {
            logger.Event(message);
        }

        public static void Warning(this IPATaskLogger logger, string message)
        {
            logger.Event("[WARNING] " + message);
        }

        /// <summary>
        /// The same levels with the message's parameters filled in (string.Format).
        /// </summary>
        public static void Verbose(this IPATaskLogger logger, string message, params object[] parameters)
        {
            logger.Verbose(string.Format(message, parameters));
        }

        public static void Warning(this IPATaskLogger logger, string message, params object[] parameters)
        {
            logger.Warning(string.Format(message, parameters));
        }
    }
}
