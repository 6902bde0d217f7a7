using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.Enums
{
    /// <summary>
    /// The readable text of a validation's errors, for the migration wizard's messages.
    /// </summary>
    internal static class LocHelpers
    {
        public static string FormatError(IEnumerable<ValidationError> errors)
        {
            return string.Join("; ", errors.Select(e => e.Message));
        }
    }
}
