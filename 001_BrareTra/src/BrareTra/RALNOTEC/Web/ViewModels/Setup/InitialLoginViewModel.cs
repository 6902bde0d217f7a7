namespace BrareTra.RALNOTEC.Web.ViewModels.Setup
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Mvc;

    using BrareTra.RALNOTEC.Models;

    /// <summary>
    /// InitialLogin View Model.
    /// </summary>
    public class InitialLoginViewModel
    {
        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Password.
        /// </summary>
        [Required]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets DomainName.
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Gets or sets Network Domains.
        /// </summary>
        public List<SelectListItem> NetworkDomains { get; set; }

        /// <summary>
        /// Gets or sets Network Type.
        /// </summary>
        public PANetworkType NetworkType { get; set; } = PANetworkType.Unknown;
    }
}
