using System.Collections.Generic;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{
    /// <summary>
    /// Holds only the list-type fields produced by ListItemMapper.
    /// </summary>
    public class ManageViewModel
    {
        public List<ListItemViewModel> Fields { get; set; }
    }
}
