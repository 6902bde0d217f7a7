namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceRicoh
{
    using System.ComponentModel.DataAnnotations;
    using BrareTra.Web.Infrastructure;

    using WebResources.EmbeddedDevice;
    using Ricoh = WebResources.EmbeddedDevice.Ricoh;

    using BrareTra.RALNOTEC.Embedded;

    /// <summary>
    /// Ricoh fields apply only conditionally: URL, admin login name and address are required only
    /// when UseAutomaticRegistration is true.
    /// </summary>
    public class CreateViewModel : EmbeddedDevice.CreateViewModel, IRicohCopierSource
    {
        public CreateViewModel()
        {
        }

        [RequiredIf("UseAutomaticRegistration", true, false,
            ErrorMessageResourceType = typeof(Ricoh.Register), ErrorMessageResourceName = "ClientServicesUrlRequired")]
        public string ClientServicesUrl { get; set; }

        public RicohEmbeddedLogLevel LogLevel { get; set; }

        [RequiredIf("UseAutomaticRegistration", true, false,
         ErrorMessageResourceType = typeof(Register), ErrorMessageResourceName = "MFPAdminLoginNameRequired")]
        public string MFPAdminLoginName { get; set; }

        /// <summary>
        /// Not required in either mode, so it may be left empty.
        /// </summary>
        public string MFPAdminPassword { get; set; }

        public string MFPInstallationPassword { get; set; }

        /// <summary>
        /// Accepted only from 5 to 999 inclusive; a default of 0 fails validation, so it must be
        /// set.
        /// </summary>
        [Range(5, 999, ErrorMessageResourceType = typeof(Register),
                   ErrorMessageResourceName = "TimeoutInvalidError")]
        public int InactivityTimeout { get; set; }

        [RequiredIf("UseAutomaticRegistration", true, false,
         ErrorMessageResourceType = typeof(Register), ErrorMessageResourceName = "MFPIPOrHostRequired")]
        public string MFPIPOrHost { get; set; }

        /// <summary>
        /// Drives the RequiredIf checks above by name; renaming it would break them.
        /// </summary>
        public bool UseAutomaticRegistration { get; set; }

        /// <summary>
        /// The user the device's application works as (their public id and name) and the relay server chosen.
        /// </summary>
        public string UserId { get; set; }

        public string UserName { get; set; }

        public string ApiServerPublicId { get; set; }

        /// <summary>
        /// The configuration and registration the copier's checks gave.
        /// </summary>
        public RicohEmbeddedConfiguration Configuration { get; set; }

        public EmbeddedCommunication.Models.RicohRegInfo RegInfo { get; set; }

        /// <summary>
        /// The copier to store: the form's, with the serial number its registration read from the device.
        /// </summary>
        public EmbeddedDeviceRecord ToEntity()
        {
            var copier = new RicohEmbeddedCopier(this);
            copier.SerialNumber = RegInfo?.SerialNumber ?? SerialNumber;
            return new EmbeddedDeviceRecord { Device = copier };
        }
    }
}
