using System.Collections.Generic;
using System.Security.Cryptography;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Device list used by the Device Manager system
    /// </summary>
    public class DMLocalDeviceIdList
    {
        #region member variables

        /// <summary>
        /// Device ids local to one DM system; the same id may appear under another SystemId and
        /// name a different device.
        /// </summary>
        private List<int> _dmLocalDeviceIds;
        /// <summary>
        /// Scopes the ids above, so a DMLocalDeviceIds entry is only meaningful together with this
        /// value.
        /// </summary>
        private string _systemId;

        #endregion

        #region instance properties

        /// <summary>
        /// List of ids for devices that are part of this system id (if the device
        /// sends an id that is part of this list it is province of the Device Manager
        /// system)
        /// </summary>
        public List<int> DMLocalDeviceIds
        {
            get { return this._dmLocalDeviceIds; }
            set { this._dmLocalDeviceIds = value; }
        }

        /// <summary>
        /// Identifier used by the Device Manager system so that if a single company has
        /// multiple deployments of the DM system and needs locally referenced deviceIds
        /// to be unique within a given dm system, this will allow multiple DM systems to
        /// be configured.
        /// </summary>
        public string SystemId
        {
            get { return this._systemId; }
            set { this._systemId = value; }
        }

        #endregion
    }
}
