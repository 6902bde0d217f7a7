/*
 * Maps each Error key to the fixed text a queue screen answers with. The dictionary is built once
 * and read through GetMessage. Texts that contain {0} still have to be formatted by the caller.
 */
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
            ValidRDSQueueNameWithGoogleRegister,
            QueueAssociationFound,
            QueueCreatedAssociated,
            EntityNotFound,
            QueueServerNotExist
        }

        /// <summary>
        /// Every Error member needs an entry here, or GetMessage fails for it.
        /// </summary>
        private static readonly Dictionary<Error, string> texts = new Dictionary<Error, string>
        {
            { Error.SpoolServerIsOffline, "The print server of this queue can't be reached." },
            { Error.ValidRDSQueueNameWithGoogleRegister, "The queue is deleted; it could not be checked for its Google Cloud Print registration, which may remain." },
            { Error.QueueAssociationFound, "The print server has no printer left to make a queue of: each one is a queue already." },
            { Error.QueueCreatedAssociated, "The print server has no other printer for this queue: each one is a queue already." },
            { Error.EntityNotFound, "The {0} could not be found." },
            { Error.QueueServerNotExist, "The queue server {0} does not exist." }
        };

        public static string GetMessage(Error error)
        {
            // The dictionary indexer throws KeyNotFoundException for a key with no entry.
            return texts[error];
        }
    }
}
