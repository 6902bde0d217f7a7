/*
 * Feeds a dropdown of default profiles and carries back the integer value of the chosen entry.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecurityProfile
{
    public class SecurityProfileIndexViewModel
    {
        public IEnumerable<SelectListItem> DefaultProfileList { get; set; }

        public int SelectedDefaultProfile { get; set; }
    }
}
