using System;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Pairs a BasicRules instance with who last modified it and when; BasicRules may be null when
    /// no rules are attached.
    /// </summary>
    public class BasicRulesOwner
    {
        /// <summary>
        /// Gets or sets the date modified.
        /// </summary>
        /// <value>
        /// The date modified.
        /// </value>
        public DateTime DateModified { get; set; }

        /// <summary>
        /// Gets or sets the user modified.
        /// </summary>
        /// <value>
        /// The user modified.
        /// </value>
        public string UserModified { get; set; }

        /// <summary>
        /// Gets or sets the basic rules.
        /// </summary>
        /// <value>
        /// The basic rules.
        /// </value>
        public BasicRules BasicRules { get; set; }
    }
}
