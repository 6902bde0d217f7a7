using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Signals a conflict between concurrent writes. It derives from BrareTraDataException, so
    /// handlers for the base type catch it too.
    /// </summary>
    public class BrareTraDataConcurrencyException : BrareTraDataException
    {
        public BrareTraDataConcurrencyException()
            : base()
        {

        }

        public BrareTraDataConcurrencyException(string message)
            : base(message)
        {

        }

        public BrareTraDataConcurrencyException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
    }
}
