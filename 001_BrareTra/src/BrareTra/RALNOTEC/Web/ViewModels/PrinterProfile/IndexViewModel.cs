/*
 * Holds the default printer profile choices as select-list items and the selected profile's
 * integer id.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.PrinterProfile
{
    using System.Collections.Generic;
    using System.Web.Mvc;

    public class IndexViewModel
    {
        public IEnumerable<SelectListItem> DefaultProfiles { get; set; }
        public int SelectedProfile { get; set; }
    }
}
