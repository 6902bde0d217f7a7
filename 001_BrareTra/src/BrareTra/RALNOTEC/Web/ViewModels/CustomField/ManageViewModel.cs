using System.Collections.Generic;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{
    /// <summary>
    /// Holds only the list-type fields produced by ListItemMapper.
    /// </summary>
    public class ManageViewModel
    {
        /// <summary>
        /// The action that the page's Delete button sends the chosen fields' ids to.
        /// </summary>
        public const string IdsProcess = "IdsProcess";

        public List<ListItemViewModel> Fields { get; set; }
    }
}
