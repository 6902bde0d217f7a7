/*
 * Form model for one cost modifier, holding its description, the chosen option and the BWCost and
 * ColorCost amounts.
 */
using BrareTra.RALNOTEC.WebResources.Job;
using BrareTra.Web.Infrastructure;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels
{
    public class CostModifierViewModel
    {
        public string Description { get; set; }
        public int SelectedModifierOption { get; set; }

        /// <summary>
        /// UIHint picks the Cost template, and the range keeps values from -99999 to 99999 without
        /// the resource message ColorCost uses.
        /// </summary>
        [UIHint("Cost")]
        [RangeWithType(-99999, 99999, false, false)]
        public decimal BWCost { get; set; }

        [RangeWithType(-99999, 99999, false, false, ErrorMessageResourceType=typeof(Edit), ErrorMessageResourceName="InvalidColorCost")]
        [UIHint("Cost")]
        public decimal ColorCost { get; set; }
    }
}
