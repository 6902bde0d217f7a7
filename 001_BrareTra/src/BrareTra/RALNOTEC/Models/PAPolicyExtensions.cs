using System;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Policy sets as lists of policy names (the security profile screen's policy editor).
    /// </summary>
    public static class PAPolicyExtensions
    {
        /// <summary>
        /// The policies named in the list (blank entries skipped), combined.
        /// </summary>
        public static PAPolicies FromList(List<string> names)
        {
            return names.Where(n => !string.IsNullOrWhiteSpace(n))
                .Aggregate(PAPolicies.NA, (policies, name) => policies | (PAPolicies)Enum.Parse(typeof(PAPolicies), name.Trim()));
        }
    }
}
