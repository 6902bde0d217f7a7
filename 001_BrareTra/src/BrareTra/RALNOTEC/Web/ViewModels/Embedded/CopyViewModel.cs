using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BrareTra.Web.Infrastructure;
using BrareTra.RALNOTEC.Embedded.Resources;

namespace BrareTra.RALNOTEC.Web.ViewModels.Embedded
{
    /// <summary>
    /// ViewModel for copying an Embedded in RALNOTEC
    /// </summary>
    public class CopyViewModel
    {
        /// <summary>
        /// The Embedded's primary key
        /// </summary>
        public int EmbeddedId { get; set; }

        /// <summary>
        /// The name of the new copied embedded
        /// </summary>
        [Required(ErrorMessageResourceName = "InvalidName", ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.Embedded.Resources.Embedded))]
        public string Name { get; set; }
    }
}
