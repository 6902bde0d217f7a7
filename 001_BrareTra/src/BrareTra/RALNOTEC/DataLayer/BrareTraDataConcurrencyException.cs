using BrareTra.Common;
using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Signals a data-concurrency conflict, kept distinct from the base BrareTraDataException.
    /// </summary>
    public class BrareTraDataConcurrencyException : BrareTraDataException
    {
        public BrareTraDataConcurrencyException() { }

        public BrareTraDataConcurrencyException(string message) : base(message) { }

        public BrareTraDataConcurrencyException(string message, Exception innerException) : base(message, innerException) { }
    }
}
