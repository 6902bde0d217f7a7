/*
 * Carries one stat panel's component id, position, title and display value as plain settable
 * properties.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Dashboard
{
    public class StatPanelViewModel
    {
        public int DashboardComponentId { get; set; }
        public int Position { get; set; }
        public string Title { get; set; }
        public string Value { get; set; }
    }
}
