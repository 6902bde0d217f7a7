using System;
using BrareTra.RALNOTEC.LexmarkRegistration.Enums;

namespace BrareTra.RALNOTEC.LexmarkRegistration.Models
{
    /// <summary>
    /// Name, version and path for one item. All three are plain strings with no format check.
    /// </summary>
    public class FLSInformation
    {
        private string name;
        private string version;
        private string path;

        /// <summary>
        /// Leaves every field null. They are populated only through the setters.
        /// </summary>
        public FLSInformation()
        {
        }

        public FLSInformation(string name, string version, string path)
        {
            this.name = name;
            this.version = version;
            this.path = path;
        }

        public string Name
        {
            get => name;
            set
            {
                name = value;
            }
        }

        public string Version
        {
            get => version;
            set
            {
                version = value;
            }
        }

        public string Path
        {
            get => path;
            set
            {
                path = value;
            }
        }

        /// <summary>
        /// What the device tells of itself: its serial number and model, the version of its FLS
        /// application and its platform level, whether that application needs an older one first,
        /// and the security key of its registration.
        /// </summary>
        public string SerialNumber { get; set; }
        public string ModelName { get; set; }
        public string FLSVersion { get; set; }
        public PlatformLevel PlatformLevel { get; set; }
        public bool RequiresOlderDevice { get; set; }
        public string SecurityKey { get; set; }
    }
}
