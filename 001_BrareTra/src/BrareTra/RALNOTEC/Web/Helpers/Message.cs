namespace BrareTra.RALNOTEC.MessageLanguage
{
    using System.Collections.Generic;

    /// <summary>
    /// The texts of the messages the queue screen answers with, by their key.
    /// </summary>
    public static class Message
    {
        public enum Error
        {
            SpoolServerIsOffline,
            ValidRDSQueueNameWithGoogleRegister
        }

        private static readonly Dictionary<Error, string> texts = new Dictionary<Error, string>
        {
            { Error.SpoolServerIsOffline, "The print server of this queue can't be reached." },
            { Error.ValidRDSQueueNameWithGoogleRegister, "The queue is deleted; it could not be checked for its Google Cloud Print registration, which may remain." }
        };

        public static string GetMessage(Error error)
        {
            return texts[error];
        }
    }
}
