using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Base Exception for Internal Data Exceptions
    /// </summary>
    public class BrareTraDataException: Exception
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public BrareTraDataException() : base() { }

        /// <summary>
        /// New Exception with Exception Message, Uses Exception Message
        /// </summary>
        /// <param name="message">Message of Exception</param>
        public BrareTraDataException(string message) : base(message) { }

        /// <summary>
        /// New Exception with Message, Uses Exception Message and includes innerException
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Original Exception Thrown</param>
        public BrareTraDataException(string message, Exception innerException) : base(message, innerException) { }
    }
}
