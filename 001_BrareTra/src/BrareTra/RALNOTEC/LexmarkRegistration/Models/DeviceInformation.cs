/*
 * Describes one device found at an address, including its model, serial number, platform level,
 * ESF version and login method.
 */
using System.Web;
using BrareTra.RALNOTEC.LexmarkRegistration.Enums;

namespace BrareTra.RALNOTEC.LexmarkRegistration.Models
{
    public class DeviceInformation
    {
        public string IP { get; set; }
        /// <summary>
        /// This property, both model names and Secured have private setters, so only code inside
        /// this class can assign them.
        /// </summary>
        public int FamilyId { get; private set; }
        public string BaseModelName { get; private set; }
        public string ModelName { get; private set; }
        public string SerialNumber { get; set; }
        public bool Secured { get; private set; }
        public PlatformLevel PlatformLevel { get; set; }
        public string ESFVersion { get; set; }
        public LoginMethod LoginMethod { get; set; }
    }
}
