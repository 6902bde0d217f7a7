using System;

namespace BrareTra.Common.Exceptions
{
    /// <summary>
    /// A failure of the program's own, with the message a page shows.
    /// </summary>
    public class BrareTraException : Exception
    {
        public BrareTraException(string message) : base(message)
        {
        }
    }
}
