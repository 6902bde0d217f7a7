/*
 * Defines the copier class and configuration for one PACopierType, adding host, server and
 * application-number settings. The copier class registers itself with CopierViewmodel on first
 * use, and the configuration narrows the restrictions its base supports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BrareTra.RALNOTEC.Models;
using NLog;

namespace BrareTra.RALNOTEC.Embedded
{
    [Serializable]
    [SoapInclude(typeof(KonicaEmbeddedConfiguration))]
    public class KonicaEmbeddedCopier : EmbeddedCopier
    {
        /// <summary>
        /// Runs once, before the class is first used, so the registration happens only after
        /// something touches this type.
        /// </summary>
        static KonicaEmbeddedCopier()
        {
            CopierViewmodel.RegisterChildType(PACopierType.Konica, typeof(KonicaEmbeddedCopier));
        }

        public override bool CanRemoteRegister { get { return true; } }
        public override bool AutoSerialNumber { get { return true; } }
    }

    public class KonicaEmbeddedConfiguration : EmbeddedConfiguration
    {
        public override PACopierType Type => PACopierType.Konica;
        public string MFPHostOrIP { get; set; }
        public string IUMKonicaServer { get; set; }
        public int AppNumber { get; set; }
        /// <summary>
        /// This is a fixed value with no setter, so XmlSerializer leaves it out of the serialized
        /// XML.
        /// </summary>
        public string DefaultDocumentName
        {
            get { return "Copy Ledger"; }
        }


        public override List<RestrictionFunctionType> SupportedRestrictions
        {
            get
            {
                var result = base.SupportedRestrictions;

                // For example, if the base list holds every enum value, the result is that same
                // list in the same order, minus BlackOnlyFunction and Clear.
                result = result.Where(e => e != RestrictionFunctionType.BlackOnlyFunction && e != RestrictionFunctionType.Clear).ToList();

                return result;
            }
        }
    }
}
