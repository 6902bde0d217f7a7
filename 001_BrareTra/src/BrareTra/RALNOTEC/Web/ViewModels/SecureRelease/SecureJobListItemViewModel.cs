/*
 * Describes one held job as a row of the secure-release job list: its id, size, submission time,
 * print options, estimated cost, and whether and why it cannot be released.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecureRelease
{
    public class SecureJobListItemViewModel
    {
        public bool Selected { get; set; }

        public int SecureJobId { get; set; }

        public string DocumentName { get; set; }

        public int TotalPageCount { get; set; }

        public DateTime DateSubmitted { get; set; }

        public int ReleasesRemaining { get; set; }

        public bool Compatible { get; set; }

        public bool ColorJob { get; set; }

        public bool DuplexJob { get; set; }

        /// <summary>
        /// UIHint makes MVC render this value with the Cost template instead of the default decimal
        /// one.
        /// </summary>
        [UIHint("Cost")]
        public decimal EstCost { get; set; }

        public bool CannotRelease { get; set; }

        public string CannotReleaseReason { get; set; }
    }
}
