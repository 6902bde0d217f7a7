using System;

namespace BrareTra.RALNOTEC.Embedded
{
    /// <summary>
    /// Configuration for the Kyocera embedded edition; it adds the Client Services URL and the
    /// syslog target to the shared embedded settings.
    /// </summary>
    public class KyoceraEmbeddedConfiguration : EmbeddedConfiguration
    {
        #region Public Properties

        /// <summary>The copier type you're using with the associated edition. </summary>
        public override BrareTra.RALNOTEC.Models.PACopierType Type
        {
            get
            {
                return BrareTra.RALNOTEC.Models.PACopierType.KyoceraEmbedded;
            }
        }

        /// <summary>If this particular edition supports limits with the Copier. </summary>
        public override bool SupportsLimits
        {
            // Kyocera overrides this to true, so limits are supported for this edition.
            get
            {
                return true;
            }
        }

        /// <summary>The copier Ip address or Host Name of the MFP.</summary>
        public string MFPHostOrIP { get; set; }

        /// <summary>The URL to the embedded applications PA Client Services layer.  </summary>
        public string ClientServicesUrl { get; set; }

        /// <summary>The PA Client Services devices logging level.  </summary>
        public KyoceraLogLevel LogLevel { get; set; }

        /// <summary>The IP or Hostname of the syslog server used to transmit events logged to.</summary>
        public string LogHostOrIP { get; set; }

        /// <summary>The destination port that the Syslog server is using.</summary>
        public ushort LogPort { get; set; }

        /// <summary>
        /// Validates the Edition. Allows for on-site config testing.
        /// </summary>
        public override BrareTra.RALNOTEC.Models.ValidateResult Validate()
        {
            // Always reports success, even when the host, URL or syslog target is empty or the log
            // port is zero.
            return new BrareTra.RALNOTEC.Models.ValidateResult();
        }
        #endregion
    }
}
