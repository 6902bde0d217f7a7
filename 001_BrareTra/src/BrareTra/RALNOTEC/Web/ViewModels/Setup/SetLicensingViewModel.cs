namespace BrareTra.RALNOTEC.Web.ViewModels.Setup
{
    using BrareTra.RALNOTEC.DataLayer.Resources;
    using BrareTra.Web.Infrastructure;

    /// <summary>
    ///     License Activation ViewModel.
    /// </summary>
    public class SetLicensingViewModel
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether Trial Mode.
        /// </summary>
        public bool TrialMode { get; set; } = true;

        /// <summary>
        /// Gets or sets Activation key.
        /// </summary>
        [RequiredIf("TrialMode", false, ErrorMessageResourceName = "InvalidActivationKey", ErrorMessageResourceType = typeof(Licensing))]
        public string ActivationKey { get; set; }

        /// <summary>
        /// Gets or sets Activation Company.
        /// </summary>
        [RequiredIf("TrialMode", false, ErrorMessageResourceName = "InvalidCompany", ErrorMessageResourceType = typeof(Licensing))]
        public string ActivationCompany { get; set; }

        /// <summary>
        /// Gets or sets Activation Customer.
        /// </summary>
        public string ActivationCustomer { get; set; }

        /// <summary>
        /// Gets or sets Trial Company.
        /// </summary>
        [RequiredIf("TrialMode", true, ErrorMessageResourceName = "InvalidCompany", ErrorMessageResourceType = typeof(Licensing))]
        public string TrialCompany { get; set; }

        #endregion
    }
}
