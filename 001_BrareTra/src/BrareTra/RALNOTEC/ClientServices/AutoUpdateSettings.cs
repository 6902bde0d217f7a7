using System;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Auto Update settings
    /// </summary>
    [Serializable]
    public class AutoUpdateSettings
    {
        /// <summary>
        /// Gets or sets value indicating whether this auto update should be enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the version string.
        /// </summary>
        /// <value>The version.</value>
        public string Version { get; set; }

        /// <summary>
        /// Update is allowed to start after this clock time
        /// </summary>
        public int FromHours { get; set; }

        /// <summary>
        /// Update cannot be started after this clock time, but may continue
        /// </summary>
        public int ToHours { get; set; }

        /// <summary>
        /// Gets or sets the download URL.
        /// </summary>
        /// <value>The download URL.</value>
        public string DownloadUrl { get; set; }

        /// <summary>
        /// The username password for downloading the update
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// The password for downloading the update 
        /// </summary>
        public string Password { get; set; }
    }
}
