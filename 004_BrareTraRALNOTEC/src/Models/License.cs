/*
 * Plain data for one stored license: its id, its license data and file as raw bytes, and an
 * optional last-notified time.
 */
using System;
using BrareTra.RALNOTEC.Data;

namespace BrareTra.RALNOTEC.Models
{
    public class License
    {
        #region Constructors
        public License() { }
        #endregion
        #region Properties

        public int LicenseId { get; set; }

        public byte[] LicenseData { get; set; }
        public byte[] LicenseFile { get; set; }
        public DateTime? LastNotified { get; set; }
        #endregion
    }
}
