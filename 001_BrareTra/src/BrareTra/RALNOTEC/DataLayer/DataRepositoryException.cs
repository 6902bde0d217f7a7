using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// A data store call that could not be carried out (the custom job report repository's Delete of an id
    /// with no row).
    /// </summary>
    public class DataRepositoryException : Exception
    {
        public DataRepositoryException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
