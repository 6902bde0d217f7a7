using System;

namespace BrareTra.RALNOTEC.BLL.Managers
{
    /// <summary>
    /// A copier brand that has no settings screen (EmbeddedFactory.ControllerForType).
    /// </summary>
    public class InvalidCopierException : Exception
    {
        public InvalidCopierException() : base("This copier brand has no settings screen.")
        {
        }
    }
}
