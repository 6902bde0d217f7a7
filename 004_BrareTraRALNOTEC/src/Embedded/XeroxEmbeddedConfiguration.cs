using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Embedded
{
    public class XeroxEmbeddedConfiguration : EmbeddedConfiguration
    {
        /// <summary>
        /// Fields start as empty strings rather than null, so each getter returns empty text until
        /// a value is assigned.
        /// </summary>
        private string _mfpAdminPassword = "";
        private string _mfpHostOrIP = "";
        private string _iumXeroxServer = "";

        public override PACopierType Type { get { return PACopierType.Xerox; } }

        public string MFPAdminPassword
        {
            get { return this._mfpAdminPassword; }
            set { this._mfpAdminPassword = value; }
        }

        public string MFPHostOrIP
        {
            get { return this._mfpHostOrIP; }
            set { this._mfpHostOrIP = value; }
        }

        public string IUMXeroxServer
        {
            get { return this._iumXeroxServer; }
            set { this._iumXeroxServer = value; }
        }

        /// <summary>
        /// The token the app holds on a device it reaches itself (the Xerox screen unregisters with it).
        /// </summary>
        public string OAuthToken { get; set; }

        /// <summary>
        /// Always reports that functions can be restricted, while SupportedRestrictions returns
        /// null, so callers must accept a null list.
        /// </summary>
        public override bool CanRestrictFunctions { get { return true; } }

        public override List<RestrictionFunctionType> SupportedRestrictions { get { return null; } }

        /// <summary>
        /// Serialize and Deserialize store the settings as the base configuration does.
        /// </summary>
        public override byte[] Serialize()
        {
            return base.Serialize();
        }

        public override EmbeddedConfiguration Deserialize(byte[] configBytes)
        {
            return base.Deserialize(configBytes);
        }
    }
}
