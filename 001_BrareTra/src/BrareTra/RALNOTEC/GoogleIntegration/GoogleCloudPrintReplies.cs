/*
 * Plain classes that JSON deserialization fills from the print cloud's replies and job tickets;
 * their property names follow the JSON keys. Only getOptions has logic: it reduces a registered
 * printer's media-size capabilities to two lists of strings. A job ticket reuses the capability
 * option classes, holding a single chosen option for each setting instead of an array of them.
 */
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.GoogleIntegration
{
    // The cloud's replies GoogleAPIService reads beside those of GoogleCloudPrinter.cs; lowercase
    // names are the service's JSON keys.

    /// <summary>
    /// The printer a registration made.
    /// </summary>
    class GoogleCloudPrintRegisteredPrinter
    {
        /// <summary>
        /// This may be null after deserialization; getOptions allows for that.
        /// </summary>
        public GoogleCloudPrinter printer { get; set; }

        /// <summary>
        /// The printer's media sizes: Paper those with a name, ReportableSizes each as
        /// width x height in microns.
        /// </summary>
        public GoogleCpOptions getOptions()
        {
            // A missing printer, capabilities, media_size or option array leaves both lists empty
            // rather than null.
            var sizes = printer?.capabilities?.media_size?.option ?? new GoogleCpMediaSizeOption[] { };
            // Paper skips options without a name, while ReportableSizes keeps every option, so the
            // two lists can differ in length. An option with width 210000 and height 297000 gives
            // "210000x297000", and one without dimensions gives "0x0".
            return new GoogleCpOptions
            {
                Paper = sizes.Where(s => !string.IsNullOrEmpty(s.name)).Select(s => s.name).ToList(),
                ReportableSizes = sizes.Select(s => string.Concat(s.width_microns, "x", s.height_microns)).ToList()
            };
        }
    }

    class GoogleCpOptions
    {
        public List<string> Paper { get; set; }
        public List<string> ReportableSizes { get; set; }
    }

    class GoogleCpCapabilities
    {
        public GoogleCpColor color { get; set; }
        public GoogleCpDuplex duplex { get; set; }
        public GoogleCpMediaSize media_size { get; set; }
        public GoogleCpUnknown unknown { get; set; }
    }

    class GoogleCpColor
    {
        public GoogleCpColorOption[] option { get; set; }
    }

    class GoogleCpColorOption
    {
        public string type { get; set; }
    }

    class GoogleCpDuplex
    {
        public GoogleCpDuplexOption[] option { get; set; }
    }

    class GoogleCpDuplexOption
    {
        public string type { get; set; }
    }

    class GoogleCpMediaSize
    {
        public GoogleCpMediaSizeOption[] option { get; set; }
    }

    class GoogleCpMediaSizeOption
    {
        public string name { get; set; }
        /// <summary>
        /// An absent key leaves the default 0.
        /// </summary>
        public int width_microns { get; set; }
        public int height_microns { get; set; }
    }

    class GoogleCpUnknown
    {
        public GoogleCpInputTray[] input_tray { get; set; }
    }

    class GoogleCpInputTray
    {
        /// <summary>
        /// An absent key reads as false.
        /// </summary>
        public bool supported { get; set; }
    }

    class GoogleCloudPrintUserInfoResponse
    {
        /// <summary>
        /// A reply without this key reads as false.
        /// </summary>
        public bool success { get; set; }
        public string email { get; set; }
        public string message { get; set; }
        public string errorCode { get; set; }
    }

    class GoogleCloudPrintJobTicketResponse
    {
        public bool success { get; set; }
        public GoogleCloudPrintJobTicket cjt { get; set; }
    }

    /// <summary>
    /// A job's ticket: what the job asks of the printer.
    /// </summary>
    class GoogleCloudPrintJobTicket
    {
        public GoogleCpTicketPrint print { get; set; }
    }

    class GoogleCpTicketPrint
    {
        /// <summary>
        /// Each setting holds one chosen option, using the same classes as the capability arrays.
        /// </summary>
        public GoogleCpColorOption color { get; set; }
        public GoogleCpDuplexOption duplex { get; set; }
        public GoogleCpMediaSizeOption media_size { get; set; }
        public GoogleCpMediaType media_type { get; set; }
    }

    class GoogleCpMediaType
    {
        public string vendor_id { get; set; }
        public string custom_display_name { get; set; }
    }
}
