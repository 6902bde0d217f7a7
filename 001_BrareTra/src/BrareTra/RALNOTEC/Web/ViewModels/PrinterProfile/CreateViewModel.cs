using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.PrinterProfile
{
    public class CreateViewModel
    {
        /// <summary>
        /// A profile needs a name, and a blank one fails with the NameError resource message.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(WebResources.PrinterProfile.Edit), ErrorMessageResourceName = "NameError")]
        public string Name { get; set; }

        public PATrackOption TrackOption { get; set; }
    }
}
