/*
 * Describes one spooled print job: its ids, document and blob names, size, device, user,
 * processing flags and job parameters. The four computed properties read straight through
 * JobParameters.print, so JobParameters, print and the nested setting each one uses must be
 * non-null before it is read.
 */
using System;
using System.Printing;
using System.Security.Cryptography;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
	public class SpoolEntry
	{
		public string SpoolId { get; set; }
		public string PopReceipt { get; set; }
		public string DocumentName { get; set; }
		public string BlobName { get; set; }
		public long FileSize { get; set; }
		public string DeviceId { get; set; }
		public string DeviceName { get; set; }
		public int UserId { get; set; }
		public string UserEmail { get; set; }
		/// <summary>
		/// These three flags default to true, so an entry counts as compressed, encrypted and
		/// secure unless set otherwise.
		/// </summary>
		public bool IsCompressed { get; set; } = true;
        public bool IsEncrypted { get; set; } = true;
        public bool Secure { get; set; } = true;
		public PrintJobParameters JobParameters { get; set; }
		public DateTimeOffset? DateTimeSpooled { get; set; }
		public bool IsColor
		{
			get { return JobParameters.print.color.IsColor(); }
		}
		public bool IsDuplex
		{
			get { return JobParameters.print.duplex.IsDuplex(); }
		}
		public int PageWidth
		{
			get { return JobParameters.print.media_size.width_microns.MicronsToInches(); }
		}
		public int PageHeight
		{
			get { return JobParameters.print.media_size.height_microns.MicronsToInches(); }
		}
	}
}
