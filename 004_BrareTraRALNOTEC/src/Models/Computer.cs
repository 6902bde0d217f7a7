using System;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Data class for Computers -- we don't handle computers much
    /// </summary>
    public class Computer
    {
        #region P U B L I C

        /// <summary>
        /// Database ID of the computer
        /// </summary>
        public int ComputerId { get; set; }

        /// <summary>
        /// Name of the computer
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Last activity reported by the client
        /// </summary>
        public DateTime LastActivity { get; set; }

        /// <summary>
        /// Authentication options for the computer
        /// </summary>
        public PAAuthenticationOption AuthOption { get; set; }

        /// <summary>
        /// Disconnected options for the computer
        /// </summary>
        public PADisconnectedOption DisconnectedOption { get; set; }

        /// <summary>
        /// Whether or not to use the auto update feature
        /// </summary>
        public bool DisableAutoUpdate { get; set; }

        /// <summary>
        /// Date the record was modified
        /// </summary>
        public DateTime DateModified { get; set; }

        /// <summary>
        /// Who modified the record
        /// </summary>
        public string UserModified { get; set; }

        /// <summary>
        /// Client version (from the agent)
        /// </summary>
        public string ClientVersion { get; set; }

        #endregion P U B L I C
    }
}
