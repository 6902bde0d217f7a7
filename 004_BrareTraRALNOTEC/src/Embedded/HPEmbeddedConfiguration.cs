using System;
using System.Linq;

namespace BrareTra.RALNOTEC.Embedded
{
    /// <summary>
    /// Configuration for the HP embedded edition; it adds the copier address, the app server URL
    /// and the card-reader USB IDs to the shared embedded settings.
    /// </summary>
    public class HPEmbeddedConfiguration : EmbeddedConfiguration
    {
        #region Public Properties

        /// <summary>The copier type you're using with the associated edition. </summary>
        public override BrareTra.RALNOTEC.Models.PACopierType Type
        {
            get
            {
                return BrareTra.RALNOTEC.Models.PACopierType.HPEmbedded;
            }
        }

        /// <summary>A list of all supported restrictions with this edition. </summary>
        public override System.Collections.Generic.List<RestrictionFunctionType> SupportedRestrictions
        {
            get
            {
                // The list is built from the enum on every get, so each read returns a new list
                // and a new enum member is supported automatically. Only None is left out.
                return Enum.GetValues(typeof(RestrictionFunctionType))
                    .Cast<RestrictionFunctionType>()
                    .Where(e => e != RestrictionFunctionType.None)
                    .ToList();
            }
        }

        /// <summary>The copier Ip address or Host Name of the MFP.</summary>
        public string MFPHostOrIP { get; set; }

        /// <summary>The MFP identification name/text used to retrieve health status in PAM.</summary>
        public string MFPIdentifier { get; set; }

        /// <summary>A list of permissions configured for this HP Embedded MFP Edition..</summary>
        public System.Collections.Generic.List<EmbeddedCommunication.HPMFPPermission> MFPPermissions { get; set; }

        /// <summary>The URL to the embedded application. </summary>
        public string IUMHPServer { get; set; }

        /// <summary>Configures if the embedded app should interface with a custom card reader for authentication.</summary>
        public bool UseCardReader { get; set; }

        /// <summary>The USB Manufacturer's ID of the specified card reader.</summary>
        public ushort CardVendorId { get; set; }

        /// <summary>The USB Product ID of the specified card reader.</summary>
        public ushort CardProductId { get; set; }

        /// <summary>
        /// Validates the Edition. Allows for on-site config testing.
        /// </summary>
        public override BrareTra.RALNOTEC.Models.ValidateResult Validate()
        {
            // Always reports success and checks none of the properties, so an empty host, a null
            // permission list or zero card IDs still pass.
            return new BrareTra.RALNOTEC.Models.ValidateResult();
        }
        #endregion

    }
}
