using System;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// This class stores the product license
    /// </summary>
    public class License
    {
        public int LicenseId { get; set; }
        /// <summary>
        /// LicenseData and LicenseFile are held as separate raw byte arrays.
        /// </summary>
        public byte[] LicenseData { get; set; }
        public byte[] LicenseFile { get; set; }
        public DateTime? LastNotified { get; set; }
        /// <summary>
        /// When the record was stored; the trial runs from this date (Licensing.LicenseManager).
        /// </summary>
        public DateTime? DateCreated { get; set; }

    }
}
