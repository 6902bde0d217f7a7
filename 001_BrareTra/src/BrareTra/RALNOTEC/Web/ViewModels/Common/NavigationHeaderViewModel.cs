using BrareTra.RALNOTEC.Common;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common
{
    /// <summary>
    /// View model for the navigation header partial
    /// </summary>
    public class NavigationHeaderViewModel
    {
        /// <summary>
        /// Gets or sets the top level navigation items.
        /// </summary>
        public NavigationHeaders TopLevelNavigation { get; set; }
    }
}
