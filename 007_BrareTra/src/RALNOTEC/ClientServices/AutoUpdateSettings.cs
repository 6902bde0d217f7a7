/*
 * Serializable auto-update settings: an enable switch, a version, an hour window given as
 * FromHours and ToHours, and download location with credentials.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
    using System;
    [Serializable]
    public class AutoUpdateSettings
    {
        public bool Enabled { get; set; }
        public String Version { get; set; }

        public int FromHours { get; set; }

        public int ToHours { get; set; }

        public String DownloadUrl { get; set; }

        public String UserName { get; set; }

        public String Password { get; set; }
    }
}
