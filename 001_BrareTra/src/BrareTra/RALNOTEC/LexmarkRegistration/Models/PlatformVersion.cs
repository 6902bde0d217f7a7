/*
 * Stores a version string, but GetPlatformLevel ignores it and returns the enum's default value
 * whatever the string holds.
 */
using BrareTra.RALNOTEC.LexmarkRegistration.Enums;
using Platform = BrareTra.RALNOTEC.LexmarkRegistration.Enums.Platform;

namespace BrareTra.RALNOTEC.LexmarkRegistration.Models
{
    public class PlatformVersion
    {
        private string _versionStr;

        public PlatformVersion(string versionStr)
        {
            _versionStr = versionStr;
        }

        public PlatformLevel GetPlatformLevel()
        {
            return default(PlatformLevel);
        }
    }
}
