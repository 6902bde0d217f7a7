using System;

namespace BrareTra.RALNOTEC.Exceptions
{
    /// <summary>
    /// A request names something the program refuses to make (an exporter type it has no class for, …).
    /// </summary>
    public class PASecurityException : Exception
    {
        public PASecurityException(string message)
            : base(message)
        {
        }
    }
}
