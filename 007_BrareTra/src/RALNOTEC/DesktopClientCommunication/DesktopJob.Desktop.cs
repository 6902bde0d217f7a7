using System.Xml.Serialization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DesktopClientCommunication
{
    /// <summary>
    /// A job held in a print server's queue as the desktop client is asked about it: where it is,
    /// who printed it, and what the user may change (copies, duplex, colour, codes, stock).
    /// </summary>
    public partial class DesktopJob
    {
        /// <summary>
        /// The job's spool file.
        /// </summary>
        public string Path { get; set; }
        public string QueueName { get; set; }

        /// <summary>
        /// The queue the job is held in, and the client settings it is handled with (the
        /// server's, not sent to the client).
        /// </summary>
        [XmlIgnore]
        public Queue Queue { get; set; }

        [XmlIgnore]
        public BrareTra.RALNOTEC.ClientServices.ClientSettings Settings => ClientSettings;

        public bool SendToClient { get; set; }
        public string ApplicationDataJson { get; set; }
        public string UserAccount { get; set; }
        public string UserFullName { get; set; }

        /// <summary>
        /// The print server the job is on.
        /// </summary>
        public string Destination { get; set; }

        /// <summary>
        /// A PASecureOption.
        /// </summary>
        public int IsSecure { get; set; }
        public bool IsCustom { get; set; }
        public bool Landscape { get; set; }
        public PATrackOption Track { get; set; }
        public PAPriceOption Price { get; set; }

        public bool BillingCodes_ClientDisabled { get; set; }
        public string BillingCodes_Name1 { get; set; }
        public string BillingCodes_Code1 { get; set; }
        public string BillingCodes_Name2 { get; set; }
        public string BillingCodes_Code2 { get; set; }
        public string BillingCodes_Name3 { get; set; }
        public string BillingCodes_Code3 { get; set; }

        public string XpsDimensions { get; set; }
        public bool Duplex { get; set; }
        public bool Color { get; set; }
        public bool Collate { get; set; }
        public string ChargingCode { get; set; }
        public int UserSpecifiedTrayNumber { get; set; }
        public string UserSpecifiedCoverStock { get; set; }
        public string UserSpecifiedImageStock { get; set; }
        public string UserSpecifiedCoverBackStock { get; set; }
        public string UserSpecifiedCoverBackStockAction { get; set; }
        public string UserSpecifiedTransparencyStock { get; set; }
        public string UserSpecifiedTransparencyBackStock { get; set; }
        public string UserSpecifiedStapleOption { get; set; }
        public string WaterMarkSpecification { get; set; }
    }
}
