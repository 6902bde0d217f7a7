using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Embedded
{
    /// <summary>
    /// Settings for Konica devices; the base type supplies the shared connection, registration and
    /// restriction options.
    /// </summary>
    public class KonicaEmbeddedConfiguration : EmbeddedConfiguration
    {
        public override PACopierType Type { get { return PACopierType.KonicaMinolta; } }

        /// <summary>
        /// MFP IP Address, if not specified in the Copier IP field. 
        /// </summary>
        public string MFPHostOrIP { get; set; }

        /// <summary>
        /// Hostname or IP address of the Konica copier that has IUM installed. 
        /// </summary>
        public string IUMKonicaServer { get; set; }

        /// <summary>
        /// Passed to the embedded application
        /// </summary>
        public int AppNumber { get; set; }

        /// <summary>
        /// The device's login as installed (the user the application signs in with, the administrator
        /// password), its serial number, the app kinds chosen (CopierType: "Release,KonicaEmbedded"),
        /// notes, and the copier it belongs to.
        /// </summary>
        public bool Disabled { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string AdministratorPassword { get; set; }
        public string SerialNumber { get; set; }
        public string Notes { get; set; }
        public int EmbeddedDeviceID { get; set; }
        public string CopierType { get; set; }

        /// <summary>
        /// Only this class can set this value, so callers and consumers read it but never assign
        /// it; it is not stored (XmlSerializer refuses a property it can't set).
        /// </summary>
        [XmlIgnore]
        public string DefaultDocumentName { get; private set; }

        /// <summary>
        /// Restrictions supported by this configuration.
        /// </summary>
        /// <returns>A supported enhanced restrictions.</returns>
        public override List<RestrictionFunctionType> SupportedRestrictions
        {
            get
            {
                // Narrows the base list to six functions; any other function the base offers is
                // dropped for Konica, and order follows the base list.
                return base.SupportedRestrictions.FindAll(e => e == RestrictionFunctionType.DocBox
                        || e == RestrictionFunctionType.Fax || e == RestrictionFunctionType.Network || e == RestrictionFunctionType.Print
                        || e == RestrictionFunctionType.Scan || e == RestrictionFunctionType.SendEmail);
            }
        }
    }
}
