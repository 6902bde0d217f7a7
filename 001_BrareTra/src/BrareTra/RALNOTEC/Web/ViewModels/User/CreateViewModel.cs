using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.WebResources.User;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.User
{
    /// <summary>
    /// The view model used when creating a user from a network name.
    /// </summary>
    public class CreateViewModel
    {
        #region Fields and Properties
        /// <summary>
        /// The id of the selected user. This can be 0 if no user is selected.
        /// The user id is used as the display name and account number if no values are provided for those fields
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Model binding fails validation when NetworkName is missing or empty, and the error text
        /// comes from the NetworkNameRequiredError resource in Edit.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Edit), ErrorMessageResourceName = "NetworkNameRequiredError")]
        public string NetworkName { get; set; }
        /// <summary>
        /// The network type the network name belongs to.
        /// </summary>
        public PANetworkType NetworkType { get; set; }
        #endregion
    }
}
