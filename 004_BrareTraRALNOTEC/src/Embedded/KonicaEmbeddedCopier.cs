using System;
using System.Xml.Serialization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Embedded
{
    [Serializable]
    [SoapInclude(typeof(KonicaEmbeddedConfiguration))]
    public class KonicaEmbeddedCopier : EmbeddedCopier
    {
        /// <summary>
        /// Konica devices can be registered remotely and supply their own serial number, so both
        /// flags are fixed true.
        /// </summary>
        public override bool CanRemoteRegister { get { return true; } }

        /// <summary>
        /// Whether this copier type assigns its own serial number. 
        /// </summary>
        public override bool AutoSerialNumber { get { return true; } }
    }
}
