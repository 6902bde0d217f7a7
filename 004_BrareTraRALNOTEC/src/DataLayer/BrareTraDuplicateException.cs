using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Signals a duplicate record. It derives from BrareTraDataException, so a base-type handler
    /// also receives it.
    /// </summary>
    public class BrareTraDuplicateException : BrareTraDataException
    {
        public BrareTraDuplicateException()
            : base()
        {

        }

        public BrareTraDuplicateException(string message)
            : base(message)
        {

        }

        public BrareTraDuplicateException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
    }
}
