/*
 * Exception for data-layer errors; each constructor passes its message and inner exception
 * unchanged to Exception.
 */
using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class BrareTraDataException : Exception
    {
        public BrareTraDataException()
            : base()
        {
        }

        public BrareTraDataException(string message)
            : base(message)
        {
        }

        public BrareTraDataException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
