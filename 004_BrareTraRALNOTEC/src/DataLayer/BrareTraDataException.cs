/*
 * Base exception for the data layer; the concurrency and duplicate exceptions derive from it, and
 * each constructor passes its arguments straight to Exception.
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
