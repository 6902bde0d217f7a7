using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using BrareTra.RALNOTEC.WebResources.User;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.User
{
    /// <summary>
    /// The view model used when generating pin numbers for a user
    /// </summary>
    public class GeneratePINViewModel
    {
        /// <summary>
        /// The user id which the PIN will be generated for
        /// </summary>
        public int UserId { get; set; }

        #region Fields And Properties
        /// <summary>
        /// Gets or sets the length of the PIN
        /// </summary>
        [Required]
        [Range(3, 15, ErrorMessageResourceType = typeof(Edit), ErrorMessageResourceName = "PINLengthError")]
        public int PINLength { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the PIN has to be alpha numeric
        /// </summary>
        public bool AlphaNumeric { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the option to overwrite should be shown
        /// </summary>
        public bool ShowOverWrite { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether an exsiting PIN can be overwritten
        /// </summary>
        public bool OverWrite { get; set; }
        #endregion
    }
}
