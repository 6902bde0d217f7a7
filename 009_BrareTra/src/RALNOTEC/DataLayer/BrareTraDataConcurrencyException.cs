using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Description of Concurrency Exception
    /// </summary>
    public class BrareTraDataConcurrencyException :BrareTraDataException
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public BrareTraDataConcurrencyException() : base() { }

        /// <summary>
        /// New Exception with Exception Message, Uses Exception Message
        /// </summary>
        /// <param name="message">Message of Exception</param>
        public BrareTraDataConcurrencyException(string message) : base(message) { }

        /// <summary>
        /// New Exception with Message, Uses Exception Message and includes innerException
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Original Exception Thrown</param>
        public BrareTraDataConcurrencyException(string message, Exception innerException) : base(message, innerException) { }
    }
}
