using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM
{
    /// <summary>
    /// IUM create view model
    /// </summary>
    public class CreateViewModel : RALNOTEC.Web.ViewModels.EmbeddedDevice.CreateViewModel
    {
        /// <summary>
        /// MFP address
        /// </summary>
        [Required(ErrorMessageResourceName =
            nameof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Register.MFPIPOrHostRequired),
            ErrorMessageResourceType =
            typeof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Register))]
        public string MFPIPOrHost { get; set; }
        /// <summary>
        /// MFP Admin Password
        /// </summary>
        [Required(ErrorMessageResourceName =
            nameof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Register.MFPAdminPasswordRequired),
            ErrorMessageResourceType =
            typeof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Register))]
        public string MFPAdminPassword { get; set; }
        /// <summary>
        /// Konica Server IP or Host
        /// </summary>
        [Required(ErrorMessageResourceName =
            nameof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Konica.Register.KonicaServerIPOrHostRequired),
            ErrorMessageResourceType =
            typeof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Konica.Register))]
        public string KonicaServerIPOrHost { get; set; }
        /// <summary>
        /// Authentication warning
        /// </summary>
        public bool AuthWarning { get; set; } = true;

        /// <summary>
        /// The copier's contract id (its name), the app kinds chosen (a value of CreateOptions' list),
        /// its address (MFPIPOrHost), whether the default login is set on it now, notes, and the copier
        /// once stored.
        /// </summary>
        public string ContractID { get { return Name; } set { Name = value; } }
        public string CopierType { get; set; }
        public string CopierIpAddress { get { return MFPIPOrHost; } set { MFPIPOrHost = value; } }
        public bool DefaultLogin { get; set; }
        public string Notes { get; set; }
        public int EmbeddedDeviceID { get; set; }
    }
}
