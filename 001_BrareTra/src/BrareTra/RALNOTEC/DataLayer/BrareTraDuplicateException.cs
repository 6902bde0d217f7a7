using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// A data-layer error for a duplicate entry; catching BrareTraDataException also catches this.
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
