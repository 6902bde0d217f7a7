/*
 * Describes one spooled print job and adds read-only shortcuts that pull typed values out of its
 * nested JobParameters print settings.
 */
using System;
using System.Web;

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
        public bool IsCompressed { get; set; }
        public bool IsEncrypted { get; set; }
        public bool Secure { get; set; }
        public PrintJobParameters JobParameters { get; set; }
        /// <summary>
        /// Nullable, so an unknown spool time is left as null.
        /// </summary>
        public DateTimeOffset? DateTimeSpooled { get; set; }

        public bool IsColor
        {
            get
            {
                // Throws NullReferenceException if JobParameters, print or color is null. The
                // match is case-sensitive, so "color" gives false.
                return this.JobParameters.print.color.type == "COLOR";
            }
        }

        public bool IsDuplex
        {
            get
            {
                // Both edge modes count as duplex; any other type string, null included, gives
                // false.
                return (this.JobParameters.print.duplex.type == "LONG_EDGE") || (this.JobParameters.print.duplex.type == "SHORT_EDGE");
            }
        }

        public int PageWidth
        {
            get
            {
                // Returns microns unchanged, with no unit conversion; it fails on a null
                // media_size like the other shortcuts.
                return this.JobParameters.print.media_size.width_microns;
            }
        }

        public int PageHeight
        {
            get
            {
                return this.JobParameters.print.media_size.height_microns;
            }
        }

      

    }

}
