namespace BrareTra.RALNOTEC.Web.ViewModels.Licensing
{
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// License Activation ViewModel.
    /// </summary>
    public class ActivateViewModel
    {
        /// <summary>
        /// Gets or sets Activation key.
        /// </summary>
        [Required(ErrorMessageResourceName = "InvalidActivationKey", ErrorMessageResourceType = typeof(DataLayer.Resources.Licensing))]
        public string ActivationKey { get; set; }

        /// <summary>
        /// Gets or sets Activation Company.
        /// </summary>
        [Required(ErrorMessageResourceName = "InvalidCompany", ErrorMessageResourceType = typeof(DataLayer.Resources.Licensing))]
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets Activation Customer.
        /// </summary>
        public string Customer { get; set; }
    }
}
