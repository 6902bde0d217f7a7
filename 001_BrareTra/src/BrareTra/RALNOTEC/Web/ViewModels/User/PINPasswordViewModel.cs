using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.User
{
    /// <summary>
    /// The view model which defines the instructions for the PIN/Password dialog
    /// </summary>
    public class PINPasswordViewModel
    {
        #region Fields and Properties
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the label for the PIN/Password field
        /// </summary>
        public string PINPasswordLabel { get; set; }

        /// <summary>
        /// Gets or sets the user id to use.
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Gets or sets the PIN password.
        /// </summary>
        public string PINPassword { get; set; }
        #endregion
    }
}
