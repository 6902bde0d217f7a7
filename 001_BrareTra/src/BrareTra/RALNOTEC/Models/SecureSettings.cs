/*
 * Secure-release settings kept as a SettingsBlob, so they are turned into XML and back, and
 * copied, by the base class. They cover release codes, anonymous release, job expiry limits, the
 * automatic cleanup schedule and the kiosk device type.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Models
{
    public class SecureSettings : SettingsBlob<SecureSettings>
    {
		public bool UseReleaseCodes { get; set; }

		public bool AllowAnonymousRelease { get; set; }

		public int ReleaseCodeLength { get; set; }

		public int UnauthenticatedJobsExpireInMinutes { get; set; }

		public int DefaultJobsExpireInDays { get; set; }

		public int MaxJobsExpireInDays { get; set; }

		public bool AutoCleanupEnabled { get; set; }

		public int AutoCleanupDays { get; set; }

		public DateTime AutoCleanupTime { get; set; }

		/// <summary>
		/// The kind of CloudSync device this server works with; None when it is no kiosk.
		/// </summary>
		public KioskType DeviceType { get; set; }

		/// <summary>
		/// Overrides the base check but also returns a new ValidateResult without looking at any
		/// property.
		/// </summary>
		public override ValidateResult Validate()
		{
			ValidateResult result = new ValidateResult();

			return result;
		}
	}
}
