namespace BrareTra.RALNOTEC.Web.ViewModels.Licensing
{
    using System.ComponentModel.DataAnnotations;
    using System.Web;

    using BrareTra.RALNOTEC.DataLayer.Resources;
    using BrareTra.RALNOTEC.WebResources.Licensing;

    /// <summary>
    ///     License Activation From File ViewModel.
    /// </summary>
    public class ActivateFileViewModel : ActivateViewModel
    {
        /// <summary>
        /// Gets or sets Host Name.
        /// </summary>
        public string HostName { get; set; }

        /// <summary>
        /// Gets or sets  MAC Address.
        /// </summary>
        public string MACAddress { get; set; }

        /// <summary>
        /// Gets or sets Local file for activation.
        /// </summary>
        [Required(ErrorMessageResourceName = "InvalidNoLicenseFile", ErrorMessageResourceType = typeof(Activate))]
        public HttpPostedFileBase LicenseFile { get; set; }
    }
}
