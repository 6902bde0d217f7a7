using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Why a repository refused an operation.
    /// </summary>
    public enum ExceptionReason
    {
        InvalidValue,
        NotFound
    }

    /// <summary>
    /// An operation a repository refused (a value out of its rules, a record not found); an
    /// ArgumentException, so the services report its message like any refused argument.
    /// </summary>
    public class OperationException : ArgumentException
    {
        public OperationException(string message, ExceptionReason reason)
            : base(message)
        {
            Reason = reason;
        }

        public ExceptionReason Reason { get; }
    }
}
