using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.RALNOTEC.WebResources.PrinterProfile;

namespace BrareTra.RALNOTEC.Web.ViewModels.PrinterProfile
{
  public class EditViewModel : BasicRulesOwnerViewModel
  {
    /// <summary>
    /// Name is the only required field here; the error text comes from the Edit resource so it
    /// follows the UI culture.
    /// </summary>
    [Required(ErrorMessageResourceType = typeof (Edit), ErrorMessageResourceName = "NameError")]
    public string Name { get; set; }

    public bool CountAsPhysical { get; set; }

    public bool TrackPrintToFile { get; set; }
  }
}
