using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Embedded
{
    /// <summary>
    /// Settings for Ricoh devices, adding product identity, API URL, logging, time-out and
    /// registration options.
    /// </summary>
    public class RicohEmbeddedConfiguration : EmbeddedConfiguration
    {
        public override PACopierType Type { get { return PACopierType.Ricoh; } }

        /// <summary>
        /// Product type, ID and version describe the embedded application installed on the device.
        /// </summary>
        public RicohEmbeddedProductType EmbeddedProductType { get; set; }
        public string ProductId { get; set; }
        public string ProductVersion { get; set; }

        /// <summary>
        /// A DNS-resolvable or IP Address of the Ricoh copier. Used when IP Address contains another address of this copier.
        /// </summary>
        public string MFPHostOrIP { get; set; }

        /// <summary>
        /// When non-null, overrides the $CLIENTSERVICES/api/v{0} URL used when communicating to the MFP.
        /// {0} is used when needed, and will be replaced with the API version.
        /// </summary>
        public string ClientServicesUrl { get; set; }

        /// <summary>
        /// Level of log data retrieved from the system application.
        /// </summary>
        public RicohEmbeddedLogLevel LogLevel { get; set; }

        /// <summary>
        /// Inactivity time-out in seconds. If 0, the application current application's time-out will be left as is, otherwise 
        /// the default time-out for all applications will be set to this value.  Default is 0.
        /// </summary>
        public int InactivityTimeout { get; set; }

        /// <summary>
        /// Whether the embedded application is registered automatically when the copier is registered using the
        /// administration console.  If false, the application must be registered on the device by an administrator first.
        /// </summary>
        public bool IsAutomaticallyRegistered { get; set; }

        /// <summary>
        /// Authentication options supported by this copier type.
        /// </summary>
        public override List<CopierAuthOption> SupportedAuthOptions
        {
            // Removes PIN from whatever the base offers; every other option passes through
            // unchanged, so Ricoh never offers PIN-based login.
            get { return base.SupportedAuthOptions.FindAll( delegate(CopierAuthOption cao) { return cao != CopierAuthOption.PIN; }); }
        }
    }
}
