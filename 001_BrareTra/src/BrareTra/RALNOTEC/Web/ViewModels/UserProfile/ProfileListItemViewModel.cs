/*
 * Holds one row of a user-profile listing: key, name, track option, black-and-white and colour
 * cost modifiers as currency amounts and as whole-number percentages, plus percent, default and
 * modifier fields.
 */
using System.Web;
using BrareTra.RALNOTEC.Models;
using System.ComponentModel.DataAnnotations;
using System.Web.Routing;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserProfile
{
    public class ProfileListItemViewModel
    {
        public int UserProfileId { get; set; }
        public string Name { get; set; }
        public PATrackOption Track { get; set; }
        /// <summary>
        /// UIHint makes MVC render these amounts with the display and editor template named
        /// Currency.
        /// </summary>
        [UIHint("Currency")]
        public decimal BWCostModifier { get; set; }
        [UIHint("Currency")]
        public decimal ColorCostModifier { get; set; }
        public bool IsPercentModifier { get; set; }
        public int BWPercentModifier { get; set; }
        public int ColorPercentModifier { get; set; }
        public bool IsDefault { get; set; }
        public string Modifier { get; set; }
    }
}
