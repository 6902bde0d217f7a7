using System.ComponentModel.DataAnnotations;
using Ninject;
using BrareTra.RALNOTEC.Interfaces.Repositories;
using BrareTra.RALNOTEC.Interfaces.Services;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Utilities;
using BrareTra.RALNOTEC.WebResources;
using BrareTra.RALNOTEC.WebResources.Authentication;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.Authentication
{
    /// <summary>
    /// Represents a reset password view model
    /// </summary>
    public class ResetPasswordViewModel
    {
        /// <summary>
        /// Not validated here, so any URL-handling rule has to be applied by whoever redirects to
        /// it.
        /// </summary>
        public string ReturnUrl { get; set; }
        public string Instructions { get; set; }
        public string NewPlaceholder { get; set; }
        public string ConfirmPlaceholder { get; set; }
        /// <summary>
        /// Carries no validation attributes, so a blank or mismatched password passes model binding
        /// unchecked.
        /// </summary>
        public string NewPassword { get; set; }
        public string ConfirmPassword { get; set; }
    }
}
