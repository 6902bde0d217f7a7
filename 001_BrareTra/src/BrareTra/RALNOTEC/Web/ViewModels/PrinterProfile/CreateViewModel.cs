using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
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

        /// <summary>
        /// The text encodings a held job's protocol may use (the create form's choices).
        /// </summary>
        public List<SelectListItem> HoldProtocols { get; } = new List<SelectListItem>();
    }
}
