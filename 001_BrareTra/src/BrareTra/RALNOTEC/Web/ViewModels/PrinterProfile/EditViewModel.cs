using System.Collections.Generic;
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

    // The precompiled edit page's members (ProfilePage.cs): its menu and buttons, the default profile,
    // the price profile it edits beside the fields, the texts its scripts read. Complex types, so
    // EditorForModel shows only the fields above.
    public ProfileMenu Menu { get; set; } = new ProfileMenu();

    /// <summary>Web address validation and report layouts: no profile here holds one (empty).</summary>
    public ProfileTemplate Template { get; set; } = new ProfileTemplate();

    public NetworkProfiles NtwkProfs { get; set; } = new NetworkProfiles();

    /// <summary>The price profile the profile's basic rules hold.</summary>
    public PriceProfileViewModel GrpProfile => BasicRules?.PriceProfile;

    public Dictionary<string, string> Translations { get; set; } = new Dictionary<string, string>();
  }
}
