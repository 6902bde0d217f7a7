/*
 * Flat row for one activity in a list, holding its type, black-and-white and color costs, paper
 * size name, and tracking and limit flags.
 */
using BrareTra.RALNOTEC.Embedded;

namespace BrareTra.RALNOTEC.Web.ViewModels.Embedded
{
    public class ActivityListItemViewModel
    {
        public ActivityTypes ActivityType { get; set; }
        public decimal BWCost { get; set; }
        public decimal ColorCost { get; set; }
        public string PaperSizeName { get; set; }
        public bool Track { get; set; }
        public bool HasLimits { get; set; }
    }
}
