/*
 * Holds the input of the KM register page: the copier's address and admin password, the server
 * address in KonicaServerIPOrHost, and some flags and login fields. Two properties are aliases
 * with no storage of their own, so one value can be bound or read under either name.
 */
using BrareTra.RALNOTEC.WebResources.EmbeddedDevice;
using System.ComponentModel.DataAnnotations;
using KonicaRegister = BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Konica.Register;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM
{
    public class RegisterViewModel
    {
        public int DeviceId { get; set; }

        [Required(ErrorMessageResourceName = nameof(Register.MFPIPOrHostRequired), ErrorMessageResourceType = typeof(Register))]
        public string MFPIPOrHost { get; set; }

        [Required(ErrorMessageResourceName = nameof(Register.MFPAdminPasswordRequired), ErrorMessageResourceType = typeof(Register))]
        public string MFPAdminPassword { get; set; }

        [Required(ErrorMessageResourceName = nameof(KonicaRegister.KonicaServerIPOrHostRequired), ErrorMessageResourceType = typeof(KonicaRegister))]
        public string KonicaServerIPOrHost { get; set; }

        /// <summary>
        /// Both flags start as true and stay that way unless they are set.
        /// </summary>
        public bool Unregistering { get; set; } = true;

        public bool AuthWarning { get; set; } = true;

        /// <summary>
        /// The copier (DeviceId), whether its application is disabled and registered already, the login
        /// the application signs in with, the device's administrator password (MFPAdminPassword) and notes.
        /// </summary>
        public int EmbeddedDeviceID { get { return DeviceId; } set { DeviceId = value; } }
        public bool Disabled { get; set; }
        public bool AlreadyRegistered { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// This property reads and writes MFPAdminPassword, and EmbeddedDeviceID does the same with
        /// DeviceId. A value set under either name replaces the other, so the Required rule on
        /// MFPAdminPassword also covers this name.
        /// </summary>
        public string AdminPassword { get { return MFPAdminPassword; } set { MFPAdminPassword = value; } }
        public string Notes { get; set; }
    }
}
