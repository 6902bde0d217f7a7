/*
 * Xerox embedded copier that reports automatic serial numbers and remote registration; SoapInclude
 * lets SOAP serialization handle the Xerox configuration.
 */
using BrareTra.RALNOTEC.Extensions;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Embedded
{
    [Serializable]
    [SoapInclude(typeof(XeroxEmbeddedConfiguration))]
    public class XeroxEmbeddedCopier : EmbeddedCopier
    {
        public override bool AutoSerialNumber => true;

        public override bool CanRemoteRegister => true;
    }
}
