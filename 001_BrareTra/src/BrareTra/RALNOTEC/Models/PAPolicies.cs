/*
 * Permission bit flags a user can hold. CanManageReports is 0x30, which holds the CanViewReports
 * bit 0x10, so any flag test for viewing also matches it. BrareTraAdmin is 0x7FFFFFFF, every bit
 * except the sign bit, so it covers each policy above.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Models
{
    [Flags]
    public enum PAPolicies
    {  //not really used, as it stands
        /// <summary>
        /// No policy required (AuthorizeQUASATOSecurityAttribute's default).
        /// </summary>
        NA = 0x00000000,
        CanLoginToSite = 0x00000001,
        CanManageCustomFields = 0x00000002,
        CanManageUsers = 0x00000004,
        CanManagePrinters = 0x00000008,

        CanViewReports = 0x00000010,
        CanManageReports = CanViewReports | 0x00000020,

        CanManageSecureJobs = 0x00000040,
        CanManageJobAccounting = 0x00000080,

        CanActAsServer = 0x40000000,

        BrareTraAdmin = 0x7FFFFFFF
    }
}
