using System.ComponentModel.DataAnnotations;
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.PrinterProfile
{
  public class ProfileListItemViewModel
  {
    public int PrintProfileId { get; set; }

    public string ProfileName { get; set; }

    public string Pricing { get; set; }

    public PATrackOption TrackOption { get; set; }

    /// <summary>
    /// The "Cost" hint makes MVC render this with the Cost display/editor template rather than the
    /// default decimal one.
    /// </summary>
    [UIHint("Cost")]
    public decimal BWCost { get; set; }

    [UIHint("Cost")]
    public decimal ColorCost { get; set; }

    /// <summary>
    /// The profile's base print cost, that of a black-and-white page (the list's sort by cost).
    /// </summary>
    public decimal ProfileCost { get { return BWCost; } }

    public bool IsDefault { get; set; }
  }
}
