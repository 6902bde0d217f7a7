using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Exception throw when a duplicate insert is attempted
    /// </summary>
    public class BrareTraDuplicateException : BrareTraDataException
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public BrareTraDuplicateException() : base() { }

        /// <summary>
        /// New Exception with Exception Message, Uses Exception Message
        /// </summary>
        /// <param name="message">Message of Exception</param>
        public BrareTraDuplicateException(string message) : base(message) { }

        /// <summary>
        /// New Exception with Message, Uses Exception Message and includes innerException
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Original Exception Thrown</param>
        public BrareTraDuplicateException(string message, Exception innerException) : base(message, innerException) { }
    }
}
